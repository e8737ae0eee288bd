/*
 * A daily reward tile that shows its day and gold; a dark overlay marks it locked, and a click
 * raises OnItemCollected once per unlock.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DayItem : MonoBehaviour
{
    [Header("References")]
    [SerializeField] Text dayText;
    [SerializeField] Text goldText;
    [SerializeField] GameObject blackGo;
    [SerializeField] Button collectButton;

    [Header("Informations")]
    public int GiveGold = 100;
    public int Day = 1;

    bool collected;
    
    public event Action<DayItem> OnItemCollected;

    private void Awake()
    {
        dayText.text = "DAY" + Day;
        goldText.text = "+" + GiveGold.ToString();
        collectButton.onClick.AddListener(OnCollectButtonClicked);
    }

    void OnCollectButtonClicked()
    {
        // ShowTakeOff also sets collected, so locked tiles ignore clicks; with no subscriber the
        // flag stays clear and a later click can still fire.
        if (collected)
        {
            return;
        }
        if (OnItemCollected != null)
        {
            collected = true;
            OnItemCollected(this);
        }
            
    }

    public void ShowTakeOn()
    {
        blackGo.gameObject.SetActive(false);
        collected = false;
    }

    public void ShowTakeOff()
    {
        blackGo.gameObject.SetActive(true);
        collected = true;
    }
}
