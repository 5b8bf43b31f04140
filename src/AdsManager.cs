using UnityEngine;
using AudienceNetwork;

/// <summary>
/// Singleton kept across scenes. Starts the ad SDK and shows a video ad on the way in or out of a
/// board, unless ads were removed or the edition is paid.
/// </summary>
public class AdsManager : MonoBehaviour
{
    private const string Facebook_VideoAd_PlacementID = "YOUR_INTERSTITIAL_PLACEMENT_ID";

    public static AdsManager Instance;

    InterstitialAd interstitialAd;
    bool adsRemoved;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// LineControllerChecker2 calls this each frame until GM.isInitAdsCall is set, so it sets it.
    /// </summary>
    public void InitAds()
    {
        if (!AudienceNetworkAds.IsInitialized())
        {
            AudienceNetworkAds.Initialize();
        }
        GM.Instance.isInitAdsCall = true;
    }

    public void HandleShowVedio()
    {
        if (adsRemoved || IAPManager.Instance.GetAppType == AppType.paid)
        {
            return;
        }
        interstitialAd = new InterstitialAd(Facebook_VideoAd_PlacementID);
        interstitialAd.Register(gameObject);
        // The ad is shown as soon as it has loaded.
        interstitialAd.InterstitialAdDidLoad = delegate ()
        {
            if (interstitialAd.IsValid())
            {
                interstitialAd.Show();
            }
        };
        interstitialAd.LoadAd();
    }

    public void RemoveAds()
    {
        adsRemoved = true;
    }
}
