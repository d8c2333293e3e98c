// Stand-in for the analytics SDKs (GiftUnityLaunch): AppsFlyer and Umeng are not reached; their
// loggers print every event they are given, and the first launch is tracked once per machine.
using System;
using System.Linq;
using UnityEngine;

namespace GiftUnityLaunch
{
    public class AppsFlyerDataManager : Singleton<AppsFlyerDataManager>
    {
        public void ConfigureAppsFlyer(string devKey, string appId)
        {
            Console.WriteLine("AppsFlyer configured: " + devKey);
        }
    }

    /// <summary>
    /// Empty in this stub; the AppsFlyer plugin's class of this name receives the SDK's conversion
    /// and attribution callbacks.
    /// </summary>
    public class AppsFlyerTrackerCallbacks : MonoBehaviour
    {
    }

    public class GiftAppLaunchControl : Singleton<GiftAppLaunchControl>
    {
        private const string FirstLaunchKey = "GIFT_FIRST_LAUNCH_TRACKED";

        public void StartLaunch(IXiEventLogger logger)
        {
            if (!PlayerPrefs.HasKey(FirstLaunchKey))
            {
                logger.xiTrackFirstLaunch();
                PlayerPrefs.SetInt(FirstLaunchKey, 1);
            }
        }
    }

    /// <summary>
    /// Prints each event with the name of the service it stands in for.
    /// </summary>
    public abstract class PrintingEventLogger : IXiEventLogger
    {
        protected abstract string Service { get; }

        private void Print(string eventName, params string[] values)
        {
            Console.WriteLine(Service + ": " + eventName + " " + string.Join(", ", values.Where(v => v != null)));
        }

        public void xiTrackFirstLaunch()
        {
            Print("first launch");
        }

        public void xiTrackIAPPurchase(string productId, double price, string currency_code)
        {
            Print("purchase", productId, price.ToString(), currency_code);
        }

        public void xiTrackNativeAdsImpression(string platform, string placementKey, string placementId)
        {
            Print("native ad impression", platform, placementKey, placementId);
        }

        public void xiTrackNativeAdsClick(string platform, string placementKey, string placementId)
        {
            Print("native ad click", platform, placementKey, placementId);
        }

        public void xiTrackInterstitialClick(string platform, string placementKey, string placementId)
        {
            Print("interstitial click", platform, placementKey, placementId);
        }

        public void xiTrackInterstitialImpression(string platform, string placementKey, string placementId)
        {
            Print("interstitial impression", platform, placementKey, placementId);
        }

        public void xiTrackWatchingVideo(string platform, string placementKey, string placementId)
        {
            Print("watching video", platform, placementKey, placementId);
        }

        public void xiTrackBehavior(string eventName, string key1 = null, string value1 = null, string key2 = null, string value2 = null, string key3 = null, string value3 = null)
        {
            Print(eventName, key1, value1, key2, value2, key3, value3);
        }
    }

    public class AppsFlyerTracker : PrintingEventLogger
    {
        protected override string Service
        {
            get { return "AppsFlyer"; }
        }
    }

    public class UmengEventLogger : PrintingEventLogger
    {
        protected override string Service
        {
            get { return "Umeng"; }
        }

        public static void ConfigUmeng(string appKey, string channel, bool logEnabled)
        {
            Console.WriteLine("Umeng configured: " + appKey + ", " + channel);
        }
    }
}
