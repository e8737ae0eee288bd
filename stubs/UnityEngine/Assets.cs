// Host-only placeholder art for the Unity engine stand-in: blank sprites and silent audio clips.
using UnityEngine;

namespace UnityHost
{
    public static class Assets
    {
        public static UnityEngine.Sprite Sprite(string name)
        {
            return new UnityEngine.Sprite { name = name };
        }

        public static AudioClip Clip(string name)
        {
            return new AudioClip { name = name };
        }
    }
}
