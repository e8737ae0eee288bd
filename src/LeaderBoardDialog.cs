/*
 * Leaderboard popup that fills a list with one row per entry, adding the rows one at a time with a
 * short delay. It refills when PlayfabController's loaded event fires, and ShowLeaderBoard can
 * also be called directly with a list.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BraveLin;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardDialog : MonoBehaviour
{
    [SerializeField] private GameObject leaderBoardUIItemPrefab;
    [SerializeField] private Transform contentData;
    [SerializeField] private Transform contentScale;
    [SerializeField] private Button closeButton;
    [SerializeField] private GameObject loadingIcon;

    private bool HaveData;

    void Awake()
    {
        contentScale.transform.localScale = Vector3.zero;

        closeButton.onClick.AddListener(OnCloseButtonClicked);

        // The handler is added when the object first wakes and removed in OnDestroy, so the static
        // event never calls a destroyed dialog.
        PlayfabController.OnHighWaveLeaderLoaded += PlayfabController_OnHighWaveLeaderLoaded;
    }

    void PlayfabController_OnHighWaveLeaderLoaded()
    {
        ShowLeaderBoard(Singleton<PlayfabController>.Instance.highWavePlayerEntryList);
    }

    private void OnCloseButtonClicked()
    {
        gameObject.SetActive(false);
    }

    public void ShowLeaderBoard(List<PlayerLeaderboardEntry> playerItems)
    {
        // Visibility is read before activating, so the pop-in plays only when the dialog opens and
        // not when an open dialog is refreshed.
        var isInvisible = !gameObject.activeInHierarchy;

        // An empty list leaves the loading icon showing.
        if (playerItems.Count > 0)
        {
            loadingIcon.SetActive(false);
        }

        gameObject.SetActive(true);
        if (isInvisible)
        {
            contentScale.transform.localScale = Vector3.zero;
            contentScale.transform.DOScale(1f, 0.2f).SetEase(Ease.InOutBounce).Play();
        }

        // An earlier fill still adding rows is stopped, so rows are not doubled.
        StopAllCoroutines();
        StartCoroutine(ShowRoutine(playerItems));
    }

    private IEnumerator ShowRoutine(List<PlayerLeaderboardEntry> playerItems)
    {
        // Destroy takes effect at the end of the frame, and the first new row waits 0.1 s, so old
        // and new rows never mix.
        foreach (Transform child in contentData)
        {
            Destroy(child.gameObject);
        }

        for (int i = 0; i < playerItems.Count; i++)
        {
            yield return new WaitForSeconds(0.1f);

            var itemGo = Instantiate(leaderBoardUIItemPrefab, contentData, false);

            var item = itemGo.GetComponent<LeaderUIItem>();

            string order = (i + 1).ToString();
            string playerName = playerItems[i].DisplayName;
            // A stat value of 12 shows as WAVE 12; 10 entries take about 1 s to appear.
            string best = "WAVE " + playerItems[i].StatValue;

            item.SetInfo(order, playerName, best);
        }
    }

    void OnDestroy()
    {
        PlayfabController.OnHighWaveLeaderLoaded -= PlayfabController_OnHighWaveLeaderLoaded;
    }
}
