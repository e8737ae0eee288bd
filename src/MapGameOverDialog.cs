/*
 * The game-over panel. Replay asks MapGame to replay. Menu resets the current level to 1 and loads
 * the Home scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapGameOverDialog : MonoBehaviour
{
    [SerializeField]
    private Button menuButton;

    [SerializeField]
    private Button replayButton;

    private void Awake()
    {
        menuButton.onClick.AddListener(OnMenuButtonClicked);
        replayButton.onClick.AddListener(OnReplayButtonClicked);
    }

    public void Show()
    {
        Debug.Log("GameOver Dialog Shoow");
        gameObject.SetActive(true);
    }

    private void OnReplayButtonClicked()
    {
        Singleton<MapGame>.Instance.Replay();
    }

    private void OnMenuButtonClicked()
    {
        // Going back to the menu drops the level number back to 1.
        Singleton<MapGame>.Instance.CurentLevel.Value = 1;
        VScenesManager.LoadScene("Home");
    }
}
