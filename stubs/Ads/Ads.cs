// Stand-in for the maker's ad framework (AdManager, BTAds) and AdMob: logs each request; no ad is ever filled.
#pragma warning disable CS0067
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public delegate void InsertTypeAdEvent(InsertTypeAdHub sender, object adSender);

public class InsertTypeAdHub
{
    public event InsertTypeAdEvent onInsertTypeAdShown;
    public event InsertTypeAdEvent onInsertTypeAdClosed;
}

public class AdManager
{
    public static AdManager Instance { get; } = new AdManager();

    readonly InsertTypeAdHub insertTypeAdHub = new InsertTypeAdHub();
    internal int tryShowInsertAdTimes;

    public bool IsBannerShown { get; private set; }

    public InsertTypeAdHub GetInsertTypeAdHub()
    {
        return insertTypeAdHub;
    }

    public bool ShowNormalInsertAd(int interval, int start)
    {
        tryShowInsertAdTimes++;
        Debug.Log("Ads: insert ad asked (" + interval + ", " + start + "), no fill");
        return false;
    }

    public void ShowAdmobBanner(AdPosition position)
    {
        IsBannerShown = true;
        Debug.Log("Ads: banner shown at " + position);
    }

    public void CloseAdmobBanner()
    {
        IsBannerShown = false;
        Debug.Log("Ads: banner closed");
    }
}

public static class AdManagerExtensionNormalInsertAds
{
    public static int GetTryShowInsertAdTimes(this AdManager manager)
    {
        return manager.tryShowInsertAdTimes;
    }
}

public class BTAdsPlacement
{
    public string PlacementId { get; set; }
}

public class BTAdsEventArgs : EventArgs
{
    public enum EventType
    {
        OnCloseAd,
    }

    public BTAdsPlacement Placement { get; set; }
    public EventType AdsEventType { get; set; }
}

public class BTAdsGithubVideoAdClient
{
    public event EventHandler<BTAdsEventArgs> OnBTAdsEvent;

    public BTAdsGithubVideoAdClient(string configUrl, int configVersion)
    {
        Debug.Log("BTAds: video ads config " + configUrl + " v" + configVersion + " (not fetched)");
    }
}

public class BTAdsVideoAd
{
    public event EventHandler<BTAdsEventArgs> OnBTAdsEvent;

    public bool IsAdPresented
    {
        get { return false; }
    }
}

public class BTAds
{
    public static BTAds Instance { get; } = new BTAds();

    public BTAdsGithubVideoAdClient VideoAdsProvider { get; set; }

    public BTAdsVideoAd ShowVideoAd(string placement)
    {
        Debug.Log("BTAds: video ad asked for " + placement + ", no fill");
        return new BTAdsVideoAd();
    }
}
