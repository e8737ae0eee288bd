/*
 * Shows a "+N" coin popup by setting the child text and firing the Run animator trigger, and plays
 * a coin sound when a SoundManager exists; the last instance to wake is exposed as Instance.
 */
using System;
using UnityEngine;
using BraveLin;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CoinShowDialog : MonoBehaviour
{
    private Animator ani;

    private Text numberText;

    public static CoinShowDialog Instance;

    private void Awake()
    {
        ani = GetComponent<Animator>();
        numberText = GetComponentInChildren<Text>();
        Instance = this;
    }

    public void Show( int Coin )
    {
        numberText.text = "+" + Coin;
        ani.SetTrigger( "Run" );
        if (Singleton<SoundManager>.Instance != null)
        {
            Singleton<SoundManager>.Instance.PlayOneShot("CallBackCoin");
        }

    }
}
