// Stand-in for the Unity engine (UnityEngine): Animator (records its triggers, no animation) and
// ParticleSystem (plays for its duration, nothing is drawn). Written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] public List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    // Plays on awake: one never played starts at the first time isPlaying is read while active.
    public class ParticleSystem : Component
    {
        public float duration = 1;
        [NonSerialized] float startTime = float.NaN;
        [NonSerialized] bool stopped;

        public bool isPlaying
        {
            get
            {
                if (stopped || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                if (float.IsNaN(startTime))
                {
                    startTime = Time.time;
                }
                return Time.time - startTime < duration;
            }
        }

        public void Play()
        {
            startTime = Time.time;
            stopped = false;
        }

        public void Stop()
        {
            stopped = true;
        }
    }
}
