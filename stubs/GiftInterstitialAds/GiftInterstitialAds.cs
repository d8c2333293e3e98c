// Stand-in for the ads SDK's interstitial part (GiftInterstitialAds): its platforms, the event
// delegate that the SDK calls, and the helper that holds the config model.
using GiftUnityAdsDemo;

namespace GiftInterstitialAds
{
    public enum SSInterstitialAdPlatform
    {
        ironsource,
        admob,
        tapjoy,
        facebook,
    }

    public interface ISSInterstitialAdDelegate
    {
        void InterstitialAdLoaded(SSInterstitialAdPlatform platform, string placementId, string error);
        void InterstitialAdLoading(SSInterstitialAdPlatform platform, string placementId);
        void InterstitialAdDidShow(SSInterstitialAdPlatform platform, string placementId, string error);
        void InterstitialAdDidImpression(SSInterstitialAdPlatform platform, string placementId);
        void InterstitialAdDidClick(SSInterstitialAdPlatform platform, string placementId);
        void InterstitialAdDidDismiss(SSInterstitialAdPlatform platform, string placementId);
    }

    public class GiftInterstitialHelper
    {
        public static readonly GiftInterstitialHelper Instance = new GiftInterstitialHelper();

        public GiftInterstitialAdsConfig ConfigModel;
    }
}
