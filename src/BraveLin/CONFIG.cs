/*
 * Persistent singleton that, on Awake, loads the ad config asset named AdmobConfig from a
 * Resources folder.
 */
using UnityEngine;

namespace BraveLin
{
    public class CONFIG : Singleton<CONFIG>
    {
        public AdmobConfig admobConfig;
        public override void Awake()
        {
            base.Awake();
            admobConfig = Resources.Load<AdmobConfig>("AdmobConfig");
        }
    }
}
