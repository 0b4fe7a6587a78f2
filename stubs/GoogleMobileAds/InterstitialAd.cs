// Stand-in for Google Mobile Ads' interstitial ad (GoogleMobileAds.Api.InterstitialAd): no ad network
// here, so LoadAd loads at once, or fails when the host's setting AdLoadFails says so, and Show logs
// the ad it would put on screen.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string m_adUnitId;
        private bool m_loaded;

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        public InterstitialAd(string adUnitId)
        {
            m_adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (UnityEngine.Host.Settings.AdLoadFails)
            {
                if (AdFailedToLoad != null)
                    AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                return;
            }
            m_loaded = true;
            if (AdLoaded != null)
                AdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return m_loaded;
        }

        public void Show()
        {
            Debug.Log("[ads] interstitial " + m_adUnitId + " shown");
            m_loaded = false;
        }
    }
}
