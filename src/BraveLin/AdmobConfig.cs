/*
 * Asset that holds the banner and full-screen ad unit ids for Android and iOS. It is created from
 * the editor's Create menu.
 */
using UnityEngine;

namespace BraveLin
{
    [CreateAssetMenu(fileName = "AdmobConfig", menuName = "LansaLix/AdmobConfig", order = 1)]
    public class AdmobConfig : ScriptableObject
    {
        [Header("Android Admob")]
        public string AndroidBannerId = "12321sadawrarfad";
        public string AndroidFullId = "12321sadawrarfad";

        [Header("IOS Admob")]
        public string IOSBannerId = "12321sadawrarfad";
        public string IOSFullId = "12321sadawrarfad";
    }
}
