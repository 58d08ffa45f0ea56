// Stand-in for the Google Mobile Ads SDK: it logs what it is asked and keeps whether the banner
// shows. No network, no real ads.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("Mobile Ads initialized: " + appId);
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        public readonly AdPosition position;
        public bool isShowing;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        /// <summary>
        /// A loaded banner shows at once, as the SDK's does.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            isShowing = true;
            Debug.Log("Banner loaded at the " + position);
        }

        public void Show()
        {
            isShowing = true;
            Debug.Log("Banner shown");
        }

        public void Hide()
        {
            isShowing = false;
            Debug.Log("Banner hidden");
        }
    }
}
