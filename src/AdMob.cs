using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

/// <summary>
/// Creates the single bottom banner in Awake. HideAd and ShowAd use the static bannerView, so they
/// depend on this Awake having run first.
/// </summary>
public class AdMob : MonoBehaviour
{
    public static BannerView bannerView;

    public void Awake()
    {
        Debug.Log(SystemInfo.deviceUniqueIdentifier);
        string appId = "YOUR_ADMOB_APP_ID";
        // The SDK is initialized before the banner is requested.
        MobileAds.Initialize(appId);

        RequestBanner();
    }

    private void OnEnable()
    {
        
    }

    private void RequestBanner()
    {
        string adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";

        // Create a banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    public static void HideAd()
    {
        bannerView.Hide();
    }

    public static void ShowAd()
    {
        bannerView.Show();
    }
}
