// Stand-in for the Unity engine (UnityEngine): audio clips and sources. No sound is made; a source
// records the clips it plays. Written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1;
        [NonSerialized] public List<AudioClip> playedClips = new List<AudioClip>();

        // A muted source, or one that is not active and enabled, plays nothing.
        public void PlayOneShot(AudioClip clip)
        {
            if (!mute && isActiveAndEnabled && clip != null)
            {
                playedClips.Add(clip);
            }
        }

        public void Play()
        {
            PlayOneShot(clip);
        }
    }
}
