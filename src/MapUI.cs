/*
 * Runs the map level HUD: the stage label, the arrow icons and a back button to map select.
 * AddCoinBonus adds coins to Game.Gold one at a time with a short delay, while coverCoin counts
 * coins not yet credited. OnDestroy credits that remainder, so leaving mid-animation loses no
 * gold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BraveLin;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class MapUI : MonoBehaviour
{
    [Header( "References" )]
    [SerializeField]
    private Button backButton;

    [SerializeField]
    private Text stageText;

    [Header( "Dialogs" )]
    public WinDialog winDialog;

    public MoreArrowDialog        moreArrowDialog;
    public MoreLifeContinueDialog moreLifeDialog;
    public MapGameOverDialog      gameOverDialog;
    public MoreArrowCallBackDialog moreArrowCallBackDialog;
    private int coverCoin = 0;
    [SerializeField]
    private Transform arrowHodler;
    private GameObject[] arrows;
    private void Awake()
    {
        backButton.onClick.AddListener( OnBackButtonClicked );
        // Caches the arrow icons in child order, so DisplayArrowNumber shows them from the first
        // child on.
        arrows = new GameObject[arrowHodler.childCount];
        for (int i = 0; i < arrowHodler.childCount; i++)
        {
            arrows[i] = arrowHodler.GetChild( i ).gameObject;
        }
    }

    private void OnBackButtonClicked()
    {
        VScenesManager.LoadScene( VScenesManager.AdventureGame );
    }

    public void DisplayUIConent( int level )
    {
        var txt = string.Format("STAGE {0}", level);
        stageText.text = txt;
    }

    public void DisplayArrowNumber(int number)
    {
        for (var i = 0; i < arrows.Length; i++)
        {
            // Shows the first number icons: with five icons and number 3, icons 0 to 2 are shown;
            // a number above the icon count shows them all.
            arrows[i].SetActive(i < number);
        }
    }

    public void AddCoinBonus(int bonusCoin)
    {
        StartCoroutine(CoinIncreamentEffect(bonusCoin));
    }

    IEnumerator CoinIncreamentEffect(int coin)
    {
        // Counted before the delay, so a destroy during the first 0.5 s still credits the whole
        // bonus.
        coverCoin += coin;
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < coin; i++)
        {
            // Each increment fires OnGoldChanged, so the displayed gold counts up; 20 coins take
            // about 1.5 s.
            Game.Gold++;
            coverCoin--;
            yield return new WaitForSeconds(0.05f);
        }
    }

    void OnDestroy()
    {
        // Credits coins whose animation was cut short.
        Game.Gold += coverCoin;
    }
}
