/*
 * Plays the "click" sound through SoundManager whenever the Button on the same GameObject is
 * clicked; without a Button it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundClick : MonoBehaviour
{
    Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
        if (button)
        {
            button.onClick.AddListener(OnButtonClicked);
        }
    }

    void OnButtonClicked()
    {
        SoundManager.Instance.PlayOneShot("click");
    }
}
