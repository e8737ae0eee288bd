/*
 * Plays one-shot clips by name while Game.SoundOn is set, using a lookup built in Start, and mutes
 * the background music when sound is turned off.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    [SerializeField] AudioSource playOneShotAudio;
    [SerializeField] AudioSource backgroundAudio;
    [SerializeField] AudioClip[] sounds;

    Dictionary<string, AudioClip> soundDic = new Dictionary<string, AudioClip>();

    private void Start()
    {
        foreach (var sound in sounds)
        {
            // Clip names must be unique, because a duplicate makes Dictionary.Add throw.
            soundDic.Add(sound.name, sound);
        }

        Game.OnSoundChanged += Game_OnSoundChanged;
    }

    private void Game_OnSoundChanged(bool isOn)
    {
        if (backgroundAudio == null)
        {
            return;
        }
        backgroundAudio.mute = !isOn;
    }

    public void PlayOneShot(string name)
    {
        if(playOneShotAudio == null)
        {
            return;
        }

        if (Game.SoundOn)
        {
            // An unknown name throws KeyNotFoundException, and so does any call made before Start
            // fills the lookup.
            playOneShotAudio.PlayOneShot(soundDic[name]);
        }
    }

    void OnDestroy()
    {
        Game.OnSoundChanged -= Game_OnSoundChanged;
    }
}
