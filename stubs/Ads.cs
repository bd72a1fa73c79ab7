// Stand-ins for the ad services, with no network: XPBannerAds for the banner and interstitial
// ads, AdColonyTest for video ads, of which none is to be had here. Each prints what it does.
using UnityEngine;

public class XPBannerAds : MonoBehaviour
{
    public static XPBannerAds Instance;
    public bool bannerShown, interstitialLoaded;
    public int interstitialsShown;

    void Awake()
    {
        Instance = this;
    }

    public void AdmobShowBannerAd(bool show)
    {
        bannerShown = show;
        print(show ? "Banner ad shown" : "Banner ad hidden");
    }

    public void RequestAdmobInter()
    {
        interstitialLoaded = true;
        print("Interstitial ad loaded");
    }

    public void DisplayInterstial()
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        interstitialsShown++;
        print("Interstitial ad shown");
    }
}

public class AdColonyTest : MonoBehaviour
{
    public bool Load()
    {
        print("No video ad to be had here");
        return false;
    }
}
