/*
 * A sound toggle button: a click flips Game.SoundOn, and the icon follows the change through
 * Game.OnSoundChanged, subscribed in Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundListener : MonoBehaviour
{
    [SerializeField] Sprite OnSprite;
    [SerializeField] Sprite OffSprite;

    [SerializeField] Image soundImage;

    private void Awake()
    {
        Game.OnSoundChanged += Game_OnSoundChanged;

        // Sets the icon from the current value straight away instead of waiting for an event.
        soundImage.sprite = Game.SoundOn ? OnSprite : OffSprite;

        GetComponent<Button>().onClick.AddListener(OnSoundButtonClicked);
    }

    void OnSoundButtonClicked()
    {
        Game.SoundOn = !Game.SoundOn;
    }

    private void OnDestroy()
    {
        Game.OnSoundChanged -= Game_OnSoundChanged;
    }

    private void Game_OnSoundChanged(bool on)
    {
        Debug.Log("Game_OnSoundChanged: " + on);
        
        if (on)
        {
            soundImage.sprite = OnSprite;
        }
        else
        {
            soundImage.sprite = OffSprite;
        }
    }
}
