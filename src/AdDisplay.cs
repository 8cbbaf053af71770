/*
 * Shows Google Mobile Ads with unit ids taken from DataLoader: the iOS ids when running on iPhone,
 * and the game's ids otherwise. Start keeps the first instance in the static field, copies the
 * device id from deviceAndroid.Instance and starts DataLoader's post coroutine. So
 * deviceAndroid.Instance and DataLoader.instance must already be set when it runs.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdDisplay : MonoBehaviour
{
    public static AdDisplay instance;
    public string imei;

    private InterstitialAd interstitial;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        imei = deviceAndroid.Instance.imei;

        StartCoroutine(DataLoader.instance.postUnityWebRequest());
    }

    bool iPhone()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer;
    }

    public void RequestBanner()
    {
        string adUnitId = iPhone() ? DataLoader.instance.ios_bnr_id : DataLoader.instance.Game_bnr_id;
        new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom).LoadAd(new AdRequest.Builder().Build());
    }

    public void RequestInterstitial()
    {
        string adUnitId = iPhone() ? DataLoader.instance.ios_full_id : DataLoader.instance.Game_fullscren_id;
        interstitial = new InterstitialAd(adUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowFullAds()
    {
        // RequestInterstitial must run first, because interstitial stays null until then.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void RequestRewardBasedVideo()
    {
        string adUnitId = iPhone() ? DataLoader.instance.ios_video_id : DataLoader.instance.Game_video_id;
        RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), adUnitId);
    }
}
