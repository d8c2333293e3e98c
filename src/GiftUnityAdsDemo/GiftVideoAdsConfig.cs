/*
 * Field-for-field data holders for the video ad configuration, split into management limits,
 * per-network SDK settings and placement lists. The conversion class reads placement_config and
 * sdk_config directly, and copies management_config across only when it is set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GiftUnityAdsDemo
{
    public class GiftVideoAdsConfig
    {
        public GiftVideoManagementConfig management_config;

        public GiftVideoPlatformSDKConfig sdk_config;

        public GiftVideoPlacementConfig placement_config;
    }

    /// <summary>
    /// Cache counts for each of the two placement models that the conversion builds, global and
    /// negative.
    /// </summary>
    public class GiftVideoManagementCacheConfig
    {
        #region Ints

        public int global;

        public int negative;
        #endregion
    }

    public class GiftVideoManagementConfig
    {
        public GiftVideoManagementCacheConfig placement_cache_count;

        public int cap_reset_interval;

        public int id_failure_retry_interval;

        public int id_max_failure_count;

        public int request_window_slide;
    }

    public class GiftVideoPlatformSDKConfig
    {

        public GiftVideoSingleSDKConfig vungle;

        public GiftVideoSingleSDKConfig unity;

        public GiftVideoSingleSDKConfig adcolony;

        public GiftVideoSingleSDKConfig yeahmobi;

        public GiftVideoSingleSDKConfig apponboard;

        public GiftVideoSingleSDKConfig mopub;

        public GiftVideoSingleSDKConfig mobvista;

        public GiftVideoSingleSDKConfig ironsource;

        public GiftVideoSingleSDKConfig applovin;

        public GiftVideoSingleSDKConfig appnext;

        public GiftVideoSingleSDKConfig facebook;

        public GiftVideoSingleSDKConfig admob;

        public GiftVideoSingleSDKConfig chartboost;

        public GiftVideoSingleSDKConfig fyber;
    }
    /// <summary>
    /// A single shape serves every network entry in GiftVideoPlatformSDKConfig, so any one
    /// network's entry may leave some of these fields unset.
    /// </summary>
    public class GiftVideoSingleSDKConfig
    {
        public string app_id;

        public string api_key;

        public string app_signature;

        public int placement_id_failure_retry_interval;

        public int placement_id_max_failure_count;

        public string vungle_auto_cached_placement;
    }

    /// <summary>
    /// Each string follows the form network#id#weight, as parsed by
    /// GiftVideoAdConfigConvert.placementIdModel.
    /// </summary>
    public class GiftVideoPlacementConfig
    {
        /// <summary>
        /// 全局平台配置
        /// </summary>
        public List<string> global;

        public List<string> negative;
    }
}
