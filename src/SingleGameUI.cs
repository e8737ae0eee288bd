/*
 * Runs the single-game HUD: pause and gold buttons, gold and wave labels, a tutorial overlay, a
 * mana bar, and the pause and game-over dialogs. Awake publishes the component through the static
 * Instance, subscribes to gold changes and player shots, and then asks Game to push its current
 * information. Start adds the wave subscription from SingleGame. OnDestroy removes each of these
 * subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class SingleGameUI : MonoBehaviour
{
    public static SingleGameUI Instance;
    [Header("Button")]
    [SerializeField] Button pauseButton;
    [SerializeField] Button goldButton;
    [SerializeField] Text goldText;
    [SerializeField] Text waveText;
    [Header("Dialogs")]
    [SerializeField] PauseDialog pauseDialog;
    [SerializeField] GameOverDialog gameOverDialog;
    [SerializeField] BoosterPanel boosterPanel;
    [SerializeField] Animator textWaveAnimator;
    Animator goldAnimator;

    [SerializeField] GameObject TutorialGo;
    [SerializeField] Image manaFill;

    private void Awake()
    {

        Instance = this;
        pauseButton.onClick.AddListener(OnPauseButtonClicked);
        goldButton.onClick.AddListener(OnGoldButtonClicked);
        goldAnimator = goldButton.GetComponent<Animator>();
        Game.OnGoldChanged += Game_OnGoldChanged;
        // Subscribing first lets any gold notice raised here reach the label.
        Singleton<Game>.Instance.NotifyInformationToUI();

        // Game.Shooted is read through the type, so its count is kept outside this component; at
        // two or more shots the tutorial hides as the screen loads.
        if (Game.Shooted > 1)
        {
            HideTutorial();
        }

        this.RegisterListener(EventID.PlayerShoot, PlayerShootedCallBack);
    }

    private void PlayerShootedCallBack(object obj)
    {
        Game.Shooted++;
        // The count is raised first, so starting from 0 the third shot hides the tutorial.
        if (Game.Shooted > 2)
        {
            HideTutorial();
        }
    }

    private void Start()
    {
        SingleGame.Instance.OnWaveChanged += SingleGame_OnWaveChanged;
        Debug.Log("TimesCale: " + Time.timeScale);
    }

    public void HideTutorial()
    {
        // The tutorial is only scaled to zero over 0.3 seconds, not deactivated.
        this.TutorialGo.transform.DOScale(0, 0.3f).Play();
    }

    internal void ShowGameOver(bool isBest, int wave, int headShot, int skillNumber)
    {
        gameOverDialog.Show(isBest, wave, headShot, skillNumber);

    }

    private void SingleGame_OnWaveChanged(int wave)
    {
        waveText.text = "WAVE " + (wave);
    }

    private void Game_OnGoldChanged(int gold)
    {
        goldAnimator.SetTrigger("Collect");
        goldText.text = gold.ToString();
    }

    private void OnPauseButtonClicked()
    {
        VGameController.Pause();
    }

    private void OnGoldButtonClicked()
    {

    }

    public void DisplayPauseDialog(bool isShow)
    {
        if (isShow)
        {
            pauseDialog.Show();
        }
        else
        {
            pauseDialog.Hide();
        }
    }

    public void RestLevel()
    {
        // Reloads the current scene by name, rebuilding every object in it.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    private void OnDestroy()
    {
        Game.OnGoldChanged -= Game_OnGoldChanged;
        this.RemoveListener(EventID.PlayerShoot, PlayerShootedCallBack);
        // The check covers a SingleGame that is already gone when this component is destroyed.
        if (SingleGame.Instance != null)
        {
            SingleGame.Instance.OnWaveChanged -= SingleGame_OnWaveChanged;
        }

    }

    public void PlayWaveTextAnimation()
    {
        textWaveAnimator.SetTrigger("Run");
    }

    public void UpdateManaUI(float manaPercent)
    {
        manaFill.fillAmount = manaPercent;
    }
}
