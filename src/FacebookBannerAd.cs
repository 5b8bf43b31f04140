/*
 * Shows an Audience Network banner only in the free build. The banner is loaded at Start, and its
 * load callback displays it at the top offset.
 */
using UnityEngine;
using AudienceNetwork;

public class FacebookBannerAd : MonoBehaviour
{
    private const string Facebook_BnnerAd_PlacementID = "YOUR_BANNER_PLACEMENT_ID";
    AdView adView;

    void Start()
    {
        // A paid build never creates the AdView, so adView stays null.
        if (IAPManager.Instance.GetAppType == AppType.free)
        {
            RequestFBBanner();
        }
    }

    void RequestFBBanner()
    {
        // Creates a 50-pixel-high banner view and ties it to this GameObject.
        adView = new AdView(Facebook_BnnerAd_PlacementID, AdSize.BANNER_HEIGHT_50);
        adView.Register(this.gameObject);
        // Set delegates to get notified on changes or when the user interacts with the ad.
        adView.AdViewDidLoad = (delegate ()
        {
            Debug.Log("Ad view loaded.");
            // The banner is shown only after a load succeeds, at offset 0. A failed load just logs
            // the error.
            adView.Show(0);
        });
        adView.AdViewDidFailWithError = delegate (string error)
        {
            Debug.Log("Ad view failed to load with error: " + error);
        };
        adView.AdViewWillLogImpression = delegate ()
        {
            Debug.Log("Ad view logged impression.");
        };
        adView.AdViewDidClick = delegate ()
        {
            Debug.Log("Ad view clicked.");
        };
        // Initiate a request to load an ad.
        adView.LoadAd();
    }

    void OnDestroy()
    {
    }
}
