/*
 * Runs one level. On Start it counts the stars, subscribes to arrow and dialog events, gives the
 * player arrows and enables shooting. Each arrow collision goes through CheckWinLoseWithTag:
 * hitting the last star wins. Running out of arrows first offers the more-arrows dialog and pauses
 * level tweens, and the next time it ends the game. Dialog outcomes lead either to
 * SuccesWithMoreArrow, which adds arrows, resumes tweens and re-enables input, or to GameOver.
 * isGameEnd, switched by EndGameInput and StartGameInput together with the player's shooting,
 * makes collisions be ignored while the game is stopped.
 */
using System.Collections;
using UnityEngine;

public class MapController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened controller.
    /// </summary>
    public static MapController Instance;

    /// <summary>
    /// The number of arrows added each time extra arrows are granted.
    /// </summary>
    public const int MoreArrowNumber = 2;

    [Header("Game Info")]
    [SerializeField]
    private string StageContent = string.Empty;

    [SerializeField]
    private string TipContent = string.Empty;

    /// <summary>
    /// The starting arrow count handed to the player in PlayerSetup. It is not serialized, so it
    /// always starts at 5.
    /// </summary>
    private int ArrowNumber = 5;

    [SerializeField]
    private int BonusCoinForArrow = 5;

    private string rewardReason = string.Empty;
    private MapUI mapUI;
    private MapPlayer player;
    private IEnumerator delayCheckGameOvertor;
    private WaitForSeconds waitCheckTime;
    private bool isGameEnd;

    private bool Continued;
    /// <summary>
    /// Once this is true, running out of arrows goes straight to game over instead of offering the
    /// dialog.
    /// </summary>
    private bool isArrowContinued;

    private const string ARROW_REASON = "ARROW_REASON";
    private const string LIFE_REASON = "REPLAY_REASON";

    /// <summary>
    /// Counted once in Start from objects tagged as stars. Each star hit lowers it, and 0 means a
    /// win.
    /// </summary>
    private int StarInMapNumber;

    /// <summary>
    /// Seconds of scaled time since the level began, shown on the win dialog.
    /// </summary>
    public float timePlay;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        StarInMapNumber = GameObject.FindGameObjectsWithTag(TAGS.Star).Length;
        // References must be fetched before events are registered, because RegistenerEvents reads
        // fields of mapUI and PlayerSetup uses player.
        GetReferences();
        RegistenerEvents();
        PlayerSetup();
        StartGameInput();
        StartUI();
        waitCheckTime = new WaitForSeconds(0.1f);
    }

    private void Update()
    {
        timePlay += Time.deltaTime;
    }

    private void StartUI()
    {
        mapUI.DisplayUIConent(Singleton<MapGame>.Instance.CurentLevel.Value);
    }

    private void PlayerSetup()
    {
        player.ArrowNumber = ArrowNumber;
        player.InsertArrow();
        player.SetCanShoot(true);
    }

    private void RegistenerEvents()
    {
        MapPlayer.OnArrowNumberChanged += MapPlayer_OnArrowNumberChanged;
        MapArrow.OnCollision += Arrow_OnCollision;
        // MapPlayer and MapArrow events are static and outlive this object, which is why
        // RemoveEvents runs in OnDestroy.
        mapUI.moreArrowDialog.OnCloseByButton += MoreArrowDialog_OnCloseByButton;
        mapUI.moreArrowDialog.OnCloseByTime += MoreArrowDialog_OnCloseByTime;
        mapUI.moreArrowDialog.OnContinue += MoreArrowDialog_OnContinue;
        mapUI.moreLifeDialog.OnCloseByButton += MoreLifeContinueDialog_OnCloseByButton;
        mapUI.moreLifeDialog.OnCloseByTime += MoreLifeContinueDialog_OnCloseByTime;
        mapUI.moreLifeDialog.OnContinue += MoreLifeContinueDialog_OnContinue;
        mapUI.moreArrowCallBackDialog.OnGotIt += MoreArrowCallBackDialog_OnGotIt;
    }

    private void RemoveEvents()
    {
        MapPlayer.OnArrowNumberChanged -= MapPlayer_OnArrowNumberChanged;
        MapArrow.OnCollision -= Arrow_OnCollision;
        mapUI.moreArrowDialog.OnCloseByButton -= MoreArrowDialog_OnCloseByButton;
        mapUI.moreArrowDialog.OnCloseByTime -= MoreArrowDialog_OnCloseByTime;
        mapUI.moreArrowDialog.OnContinue -= MoreArrowDialog_OnContinue;
        mapUI.moreLifeDialog.OnCloseByButton -= MoreLifeContinueDialog_OnCloseByButton;
        mapUI.moreLifeDialog.OnCloseByTime -= MoreLifeContinueDialog_OnCloseByTime;
        mapUI.moreLifeDialog.OnContinue -= MoreLifeContinueDialog_OnContinue;
        mapUI.moreArrowCallBackDialog.OnGotIt -= MoreArrowCallBackDialog_OnGotIt;
    }

    private void MoreArrowCallBackDialog_OnGotIt()
    {
        SuccesWithMoreArrow(true);
    }

    private static void ReplayGame()
    {
        Singleton<MapGame>.Instance.LoadLevel(true);
    }

    private void MoreLifeContinueDialog_OnContinue()
    {
    }

    private void MoreLifeContinueDialog_OnCloseByTime()
    {
        // Letting the life dialog time out ends the game just like closing it.
        GameOver();
    }

    private void MoreLifeContinueDialog_OnCloseByButton()
    {
        GameOver();
    }

    private void MoreArrowDialog_OnContinue()
    {
    }

    private void ShowReward(bool useAdmobe, string reason)
    {
        // Only the reason is recorded. No reward is shown here.
        rewardReason = reason;
    }

    private void MoreArrowDialog_OnCloseByTime()
    {
        GameOver();
    }

    private void MoreArrowDialog_OnCloseByButton()
    {
        // Closing the more-arrows dialog by its button grants the extra arrows rather than ending
        // the game.
        SuccesWithMoreArrow(true);
    }

    private void Arrow_OnCollision(string tag)
    {
        Debug.Log("Arrow collision with : " + tag);
        // Collisions after the game has stopped, such as arrows still flying after a win, are
        // ignored.
        if (isGameEnd)
        {
            return;
        }

        CheckWinLoseWithTag(tag);
    }

    private void CheckWinLoseWithTag(string tag)
    {
        Debug.Log("CheckWinLoseWithTag");
        bool IsEndGame = false;
        // The switch compares raw tag strings. With 3 stars, the third "Star" hit takes the count
        // to 0 and shows the win dialog.
        switch (tag)
        {
            case "Star":
                StarInMapNumber--;
                IsEndGame = StarInMapNumber <= 0;
                if (IsEndGame)
                {
                    ShowWinDialog();
                }
                break;

            // A lose object only stops input here. No dialog is shown from this path.
            case "LoseObject":
                EndGameInput();
                IsEndGame = true;
                break;

            default:
                break;
        }

        if (IsEndGame)
        {
            EndGameInput();
        }
        else
        {
            // Running out needs both no arrows left and none still flying, so a flying last arrow
            // can still win. The first time in a level the more-arrows dialog is offered.
            if (player.ArrowNumber == 0 && AllArrowFinish())
            {
                if (!isArrowContinued)
                {
                    isArrowContinued = true;
                    EndGameInput();
                    PauseTween();
                    mapUI.moreArrowDialog.Show();
                    return;
                }
                // On the second time arrows run out, the game ends and a full-screen ad is
                // requested.
                GameOver();
                DevOne.ADS.AdsManager.Instance.ShowFull(false);
            }
        }
    }

    /// <summary>
    /// A public entry point for a loss. The isGameEnd guard and the EndGameInput call make repeated
    /// calls return early.
    /// </summary>
    public void LoseProcessing()
    {
        if (isGameEnd)
        {
            return;
        }

        // Marking arrows as continued makes a later arrow shortage end the game directly.
        isArrowContinued = true;
        EndGameInput();

        if (Continued)
        {
            GameOver();
        }
        else
        {
            Debug.Log("ShowMoreLife");
            DelayShowMoreLifeDialog(1.5f);
        }
    }

    private IEnumerator ShowMoreLifeRoutine(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        mapUI.moreLifeDialog.Show();
    }

    private IEnumerator moreLifetor;

    /// <summary>
    /// Stopping any pending routine before starting a new one keeps at most one delayed life dialog
    /// waiting.
    /// </summary>
    private void DelayShowMoreLifeDialog(float DelayTime)
    {
        if (moreLifetor != null)
        {
            StopCoroutine(moreLifetor);
        }
        moreLifetor = ShowMoreLifeRoutine(DelayTime);
        StartCoroutine(moreLifetor);
    }

    private void GameOver()
    {
        EndGameInput();
        mapUI.gameOverDialog.Show();
    }

    private void ShowWinDialog()
    {
        EndGameInput();
        // Leftover arrows become coins. For example, 3 arrows at 5 each give 15.
        int coin = player.ArrowNumber * BonusCoinForArrow;
        mapUI.winDialog.Show(timePlay, coin);
        mapUI.AddCoinBonus(coin);
        // The level number advances as soon as the dialog appears, before either button is
        // pressed.
        Singleton<MapGame>.Instance.CurentLevel.Value++;

        // These handlers are added on every win. WinDialog clears its events when disabled, so
        // they do not pile up across showings.
        mapUI.winDialog.OnNext += () =>
        {
            Singleton<MapGame>.Instance.LoadLevel(true);
        };
        mapUI.winDialog.OnBack += () =>
        {
            VScenesManager.LoadScene("Home");
        };
    }

    private void SuccesWithMoreArrow(bool isSucces)
    {
        // Passing false does nothing.
        if (isSucces)
        {
            ReSumeTween();
            Debug.Log("MoreArrow: " + MoreArrowNumber);
            // Extra arrows are added to whatever the player still has, then a new arrow is put in
            // the bow.
            player.ArrowNumber += MoreArrowNumber;
            player.InsertArrow();
            StartGameInput();
        }
    }

    private void EndGameInput()
    {
        isGameEnd = true;
        player.SetCanShoot(false);
    }

    private void StartGameInput()
    {
        isGameEnd = false;
        player.SetCanShoot(true);
    }

    private void GetReferences()
    {
        mapUI = FindObjectOfType<MapUI>();
        player = FindObjectOfType<MapPlayer>();
    }

    private void MapPlayer_OnArrowNumberChanged(int arrowNumber)
    {
        mapUI.DisplayArrowNumber(arrowNumber);
    }

    private void OnArrowShooted(Component arg1, object arg2)
    {
        // Counts down this controller's own ArrowNumber field and shows it, separately from the
        // player's count.
        ArrowNumber--;
        mapUI.DisplayArrowNumber(ArrowNumber);
    }

    private void OnDestroy()
    {
        RemoveEvents();
    }

    private bool AllArrowFinish()
    {
        // Only active arrows are found. An empty result counts as all finished.
        MapArrow[] arrows = FindObjectsOfType<MapArrow>();
        foreach (var item in arrows)
        {
            if (!item.IsStoped)
            {
                return false;
            }
        }

        return true;
    }

    private void PauseTween()
    {
        PauseDoTweenUltil[] pauses = FindObjectsOfType<PauseDoTweenUltil>();
        // With no PauseDoTweenUltil objects this returns early, so level 40's tweens are then not
        // paused either.
        if (pauses == null || pauses.Length == 0)
        {
            return;
        }

        foreach (var item in pauses)
        {
            item.Pause();
        }

        // Level 40's star tweens are not covered by PauseDoTweenUltil, so they are paused through
        // Level40 directly.
        if (Singleton<MapGame>.Instance.CurentLevel.Value == 40)
        {
            Level40 level40 = FindObjectOfType<Level40>();
            if (level40) level40.Pause();
        }
    }

    private void ReSumeTween()
    {
        PauseDoTweenUltil[] pauses = FindObjectsOfType<PauseDoTweenUltil>();
        if (pauses == null || pauses.Length == 0)
        {
            return;
        }

        foreach (var item in pauses)
        {
            item.Resume();
        }

        // Like PauseTween, Level40 is resumed only when at least one PauseDoTweenUltil exists.
        if (Singleton<MapGame>.Instance.CurentLevel.Value == 40)
        {
            Level40 level40 = FindObjectOfType<Level40>();
            if (level40) level40.Resume();
        }
    }
}
