// A plain stand-in of the Google Mobile Ads plug-in (GoogleMobileAds.Api), no network:
// an ad loads at once, Show raises the opened event, and showing or hiding prints a line.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdSize { Banner }
    public enum AdPosition { TopRight }

    public class AdRequest
    {
        public List<string> testDevices = new List<string>();

        public class Builder
        {
            AdRequest mRequest = new AdRequest();
            public Builder AddTestDevice(string deviceId) { mRequest.testDevices.Add(deviceId); return this; }
            public AdRequest Build() { return mRequest; }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class BannerView
    {
        public bool loaded, shown;
        public BannerView(string adUnitId, AdSize size, AdPosition position) { }
        public void LoadAd(AdRequest request) { loaded = true; Show(); }
        public void Show() { shown = true; Console.WriteLine("ad: banner shown"); }
        public void Hide() { shown = false; Console.WriteLine("ad: banner hidden"); }
    }

    public class InterstitialAd
    {
        bool mLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { mLoaded = true; }
        public bool IsLoaded() { return mLoaded; }
        public void Show()
        {
            Console.WriteLine("ad: interstitial shown");
            if (AdOpened != null) AdOpened(this, EventArgs.Empty);
        }
        public void Destroy() { mLoaded = false; }

        /// <summary>the user closes the ad (host's part)</summary>
        public void Close() { if (AdClosed != null) AdClosed(this, EventArgs.Empty); }

        /// <summary>the network fails the load (host's part)</summary>
        public void FailLoad() { mLoaded = false; if (AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "no fill" }); }
    }
}
