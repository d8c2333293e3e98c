/*
 * Implements IXiEventLogger with empty bodies. Every tracking call, from first launch, purchases
 * and ad impressions or clicks to video views and custom behaviour events, is accepted and does
 * nothing, so it can be used wherever the interface is required.
 */
using GiftUnityLaunch;
public class UnityXiEventLogger : IXiEventLogger
{
    public void xiTrackFirstLaunch()
    {

    }

    public void xiTrackIAPPurchase(string productId, double price, string currency_code)
    {

    }

    public void xiTrackNativeAdsImpression(string platform, string placementKey, string placementId)
    {

    }

    public void xiTrackNativeAdsClick(string platform, string placementKey, string placementId)
    {

    }

    public void xiTrackInterstitialClick(string platform, string placementKey, string placementId)
    {

    }

    public void xiTrackInterstitialImpression(string platform, string placementKey, string placementId)
    {

    }

    public void xiTrackWatchingVideo(string platform, string placementKey, string placementId)
    {

    }

    /// <summary>
    /// The optional key/value pairs default to null and, like every other argument, are ignored.
    /// </summary>
    public void xiTrackBehavior(string eventName, string key1 = null, string value1 = null, string key2 = null, string value2 = null, string key3 = null, string value3 = null)
    {

    }
}
