/*
 * A panel that shows an arrow count. Its button hides the panel and then raises OnGotIt, which
 * MapController turns into extra arrows.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreArrowCallBackDialog : MonoBehaviour
{
    public event System.Action OnGotIt = () => { };

    [SerializeField]
    private Text arrowNumberText;

    [SerializeField]
    private Button gotItButton;

    private void Awake()
    {
        gotItButton.onClick.AddListener(OnGotItButtonClicked);
    }

    private void OnGotItButtonClicked()
    {
        // The panel is hidden before OnGotIt is raised, so handlers run with it already closed.
        Hide();
        OnGotIt();
    }

    public void Show(int arrow)
    {
        gameObject.SetActive(true);
        arrowNumberText.text = arrow.ToString();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
