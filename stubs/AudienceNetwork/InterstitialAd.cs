// Stand-in for the Audience Network ads SDK: a full-screen (video) ad. A load always succeeds and
// calls InterstitialAdDidLoad; Show adds the ad to AdRecords.Shown and uses it up.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        public Action InterstitialAdDidLoad;

        readonly string placementId;
        GameObject registeredObject;
        bool loaded;

        public InterstitialAd(string placementId)
        {
            this.placementId = placementId;
        }

        /// <summary>
        /// The GameObject the ad belongs to.
        /// </summary>
        public void Register(GameObject gameObject)
        {
            registeredObject = gameObject;
        }

        public void LoadAd()
        {
            loaded = true;
            if (InterstitialAdDidLoad != null)
            {
                InterstitialAdDidLoad();
            }
        }

        /// <summary>
        /// True while a loaded ad is waiting to be shown.
        /// </summary>
        public bool IsValid()
        {
            return loaded;
        }

        public void Show()
        {
            AdRecords.Shown.Add("video " + placementId + " on " + registeredObject.name);
            loaded = false;
        }
    }
}
