// Stand-in for the Audience Network ads SDK: a banner. A load always succeeds and calls
// AdViewDidLoad; Show adds the banner to AdRecords.Shown.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class AdView
    {
        public Action AdViewDidLoad;
        public Action<string> AdViewDidFailWithError;
        public Action AdViewWillLogImpression;
        public Action AdViewDidClick;

        readonly string placementId;
        readonly AdSize size;
        GameObject registeredObject;

        public AdView(string placementId, AdSize size)
        {
            this.placementId = placementId;
            this.size = size;
        }

        /// <summary>
        /// The GameObject the banner belongs to.
        /// </summary>
        public void Register(GameObject gameObject)
        {
            registeredObject = gameObject;
        }

        public void LoadAd()
        {
            if (AdViewDidLoad != null)
            {
                AdViewDidLoad();
            }
        }

        /// <summary>
        /// Shows the banner at y (from the top of the screen).
        /// </summary>
        public void Show(double y)
        {
            AdRecords.Shown.Add("banner " + size + " " + placementId + " at y " + y + " on " + registeredObject.name);
        }
    }
}
