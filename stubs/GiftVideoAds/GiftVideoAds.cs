// Stand-in for the ads SDK's video part (GiftVideoAds): its models, the event delegate that the
// SDK calls, and the helper that holds the config model. No ad network is reached.
using System.Collections.Generic;

namespace GiftVideoAds
{
    public enum GiftVideoAdType
    {
        vungle,
        admob,
        ironsource,
        fb_an,
        applovin,
        adcolony,
        mobvista,
        appnext,
        unity,
        yeahmob,
        apponboard,
        mobpub,
        chartboost,
        count,
    }

    public class GiftVideoSDKModel
    {
        public string app_id;
        public string api_key;
        public string app_signature;
        public int placement_id_failure_retry_interval;
        public int placement_id_max_failure_count;
        public string vungle_auto_cached_placement;
    }

    public class GiftVideoInitializationSDKModels
    {
        public GiftVideoSDKModel vungle;
        public GiftVideoSDKModel unity;
        public GiftVideoSDKModel adcolony;
        public GiftVideoSDKModel yeahmobi;
        public GiftVideoSDKModel apponboard;
        public GiftVideoSDKModel mopub;
        public GiftVideoSDKModel mobvista;
        public GiftVideoSDKModel ironsource;
        public GiftVideoSDKModel applovin;
        public GiftVideoSDKModel appnext;
        public GiftVideoSDKModel facebook;
        public GiftVideoSDKModel admob;
        public GiftVideoSDKModel chartboost;
        public GiftVideoSDKModel fyber;
    }

    public class GiftVideoCacheCountModel
    {
        public int global;
        public int negative;
    }

    public class GiftVideoManagementConfigModel
    {
        public GiftVideoCacheCountModel placement_cache_count;
        public int cap_reset_interval;
        public int id_failure_retry_interval;
        public int id_max_failure_count;
        public int request_window_slide;
    }

    public class GiftVideoPlacementIdModel
    {
        public GiftVideoAdType type;
        public string id;
        public int weight;
        public int failureCount;

        public GiftVideoPlacementIdModel(GiftVideoAdType type, string id, int weight, int failureCount)
        {
            this.type = type;
            this.id = id;
            this.weight = weight;
            this.failureCount = failureCount;
        }
    }

    public class GiftVideoPlacementModel
    {
        public string key;
        public List<GiftVideoPlacementIdModel> ids;

        public GiftVideoPlacementModel(string key, List<GiftVideoPlacementIdModel> ids)
        {
            this.key = key;
            this.ids = ids;
        }
    }

    public class GiftVideoInitializationModel
    {
        public GiftVideoInitializationSDKModels SDKs;
        public List<GiftVideoPlacementModel> placementModels;
        public GiftVideoManagementConfigModel management_config;
    }

    public interface IGiftVideoManagerEventDelegate
    {
        void videoEvent_didRequest(GiftVideoAdType platform, string placementId);
        void videoEvent_didResponse(GiftVideoAdType platform, string placementId, string error);
        void videoEvent_didPlay(GiftVideoAdType platform, string placementId, string error);
        void videoEvent_didImpression(GiftVideoAdType platform, string placementId);
        void videoEvent_didClose(GiftVideoAdType platform, string placementId, bool receivedReward);
        void videoEvent_didClick(GiftVideoAdType platform, string placementId);
    }

    public class GiftVideoAdsHelper
    {
        public static readonly GiftVideoAdsHelper Instance = new GiftVideoAdsHelper();

        public GiftVideoInitializationModel ConfigModel;
    }
}
