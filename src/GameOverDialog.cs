/*
 * End-of-run summary panel. Show fills in the wave, headshot and kill texts and pops the content
 * in from zero scale. It also starts a coroutine that counts the coin reward up by one per frame
 * and then adds it to Game.Gold. If the panel is disabled before the count finishes, OnDisable
 * adds the stored reward instead, so the reward is credited whether or not the count completes.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameOverDialog : MonoBehaviour {
    [SerializeField]
    private GameObject bestIcon;
    [SerializeField]
    private Text waveText;
    [SerializeField]
    private Text headShotText;
    [SerializeField]
    private Text exactlyText;
    [SerializeField]
    private Text bonusCoinText;
    [SerializeField]
    private Button replayButton;
    [SerializeField]
    private Button menuButton;
    [SerializeField]
    private Button topGameButton;
    private int StoreCoin;
    /// <summary>
    /// This is set once the coroutine has added the reward, and OnDisable checks it so the coins
    /// are not added a second time.
    /// </summary>
    private bool isCollected;
    [SerializeField]
    private Transform content;
    private void Start() {
        this.replayButton.onClick.AddListener(this.OnReplayButtonClicked);
        this.menuButton.onClick.AddListener(this.OnMenuButtonClicked);
        this.topGameButton.onClick.AddListener(this.OnTopGameButtonClicked);
    }
    private void OnTopGameButtonClicked() {
        DevOne.ADS.AdsManager.Instance.ShowFull(false);
    }
    private void OnReplayButtonClicked() {
        SingleGame.Instance.Replay();
    }
    private void OnMenuButtonClicked() {
        SingleGame.Instance.Menu();
    }
    public void Show(bool isBest, int wave, int headShot, int killNumber) {
        this.content.localScale = Vector3.zero;
        base.gameObject.SetActive(true);
        this.bestIcon.SetActive(isBest);
        this.waveText.text = wave.ToString();
        this.headShotText.text = "HEADSHOT  " + headShot;
        this.exactlyText.text = "KILLED NUMBER:" + killNumber;
        // For example, wave 3 with 2 headshots and 5 kills gives 2*8 + 2*3 + 5*2 = 32 coins.
        int coin = (wave - 1) * 8 + headShot * 3 + killNumber * 2;
        this.StoreCoin = coin;
        base.StartCoroutine(this.CoinCount(coin));
        this.content.DOScale(1f, 0.1f).SetEase(Ease.InOutBounce).Play();
    }
    private IEnumerator CoinCount(int coin) {
        this.isCollected = false;
        int i = 0;
        // The loop counts from 0 through coin inclusive, so the text ends on the full reward.
        while (i < coin + 1) {
            this.bonusCoinText.text = "COINS  " + i;
            yield return null;
            i++;
        }
        yield return new WaitForSeconds(0.1f);
        Game.Gold += coin;
        this.isCollected = true;
        yield break;
    }
    private void OnDisable() {
        if (!this.isCollected) {
            Game.Gold += this.StoreCoin;
        }
    }
}
