using BraveLin;
using GoogleMobileAds.Api;
using UnityEngine;

namespace DevOne.ADS
{
    /// <summary>
    /// Full-screen ads with the unit id from CONFIG's AdmobConfig; none once ads are removed.
    /// </summary>
    public class AdsManager : Singleton<AdsManager>
    {
        private InterstitialAd interstitial;

        private void RequestFull()
        {
            var config = CONFIG.Instance.admobConfig;
#if UNITY_IOS
            var unitId = config.IOSFullId;
#else
            var unitId = config.AndroidFullId;
#endif
            interstitial = new InterstitialAd(unitId);
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }

        /// <summary>
        /// Shows the loaded ad, loading one first when none is ready; with preloadNext the next ad
        /// is requested at once, else on the next call.
        /// </summary>
        public void ShowFull(bool preloadNext)
        {
            if (Game.IsADSRemoved)
            {
                return;
            }
            if (interstitial == null || !interstitial.IsLoaded())
            {
                RequestFull();
            }
            interstitial.Show();
            Game.ShowFullCount++;
            interstitial = null;
            if (preloadNext)
            {
                RequestFull();
            }
        }
    }
}
