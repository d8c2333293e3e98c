/*
 * Plain data holders for interstitial ad settings that pair placement lists with per-network SDK
 * settings. Every network uses the same single-SDK shape, whose flags sit next to its app id and
 * record whether it has started or connected.
 */
using System.Collections.Generic;


namespace GiftUnityAdsDemo
    {
    public class GiftInterstitialAdsConfig
    {
        public GiftInterstitialPlacementConfig placement_config;

        public GiftInterstitialPlatformSDKConfig sdk_config;
    }
    public class GiftInterstitialPlatformSDKConfig
    {
        public GiftInterstitialSingleSDKConfig ironsource;

        public GiftInterstitialSingleSDKConfig admob;

        public GiftInterstitialSingleSDKConfig tapjoy;

        public GiftInterstitialSingleSDKConfig facebook;
    }
    public class GiftInterstitialSingleSDKConfig
    {
        public string app_id;

        public bool ironSourceSDKDidStart;

        public bool adMobSDKDidStart;

        public bool tpjIsAlreadyConnected;


    }
    public class GiftInterstitialPlacementConfig
    {
        public List<string> global;

        public List<string> fb_so;
    }
}
