using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class ShopDialog : BaseDialog
{
    [SerializeField] Button closeButton;
    [Header("ShopCoin")]
    public Button coinPack1;
    public Button coinPack2;
    public Button coinPack3;
    public Button restoreButton;
    public Button removeAdsButton;
    private void Start()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);

        coinPack1.onClick.AddListener(OnCoinPack1ButtonClicked);
        coinPack2.onClick.AddListener(OnCoinPack2ButtonClicked);
        coinPack3.onClick.AddListener(OnCoinPack3ButtonClicked);
        restoreButton.onClick.AddListener(RestoreButtonClicked);
        removeAdsButton.onClick.AddListener(RemoveAdsButtonClicked);
    }

    private void RemoveAdsButtonClicked()
    {
#if UNITY_PURCHASING
        InAppController.Instance.RemoveAds();
#endif
    }

    

    private void RestoreButtonClicked()
    {
    }

    void OnCoinPack1ButtonClicked()
    {
#if UNITY_PURCHASING
        InAppController.Instance.BuyProductID("stick_pack01");
#endif

    }

    void OnCoinPack2ButtonClicked()
    {
#if UNITY_PURCHASING
        InAppController.Instance.BuyProductID("stick_pack02");
#endif
    }

    void OnCoinPack3ButtonClicked()
    {
#if UNITY_PURCHASING
        InAppController.Instance.BuyProductID("stick_pack03");
#endif
    }

    void OnCloseButtonClicked()
    {
        Debug.Log("OnCloseButtonClicked");
        Hide();
    }

    public void Show(Action completion = null, bool isBooster = true)
    {
        base.Show(completion);
    }


    public override BaseDialog Hide(Action completion = null)
    {
        Time.timeScale = 1;
        base.Hide(completion);
        return this;
    }

}
