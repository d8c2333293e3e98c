/*
 * Turns the deserialized video ad configuration into the initialization model that the video ads
 * library consumes. toInitializationModel copies the SDK settings, and the management settings
 * when present, by serializing them to JSON and reading them back as the library's model types, so
 * values move across by matching field names. Placement lists become placement models: each string
 * entry is split into network, id and weight, then mapped to an ad type, and entries for unknown
 * networks are dropped. The result always carries two placement models, global first and negative
 * second.
 */
using System;
using System.Collections.Generic;
using GiftVideoAds;


namespace GiftUnityAdsDemo
{
    public class GiftVideoAdConfigConvert
    {
        public GiftVideoAdConfigConvert()
        {
        }
        public static GiftVideoInitializationModel toInitializationModel(GiftVideoAdsConfig videoConfig)
        {
            // A JSON round trip maps the config class onto the library's SDK model type by field
            // name.
            var sdkJson = LitJson.JsonMapper.ToJson(videoConfig.sdk_config);
            var sdkModel = LitJson.JsonMapper.ToObject<GiftVideoInitializationSDKModels>(sdkJson);
            var initModel = new GiftVideoInitializationModel();
            initModel.SDKs = sdkModel;

            // Global is added before negative. A null placement list still produces a model, just
            // one with no ids.
            List<GiftVideoPlacementModel> placementModels = new List<GiftVideoPlacementModel>();
            var globalModel = globalPlacementModel(videoConfig.placement_config);
            if (globalModel != null)
            {
                placementModels.Add(globalModel);
            }
            var negativeModel = negativePlacementModel(videoConfig.placement_config);
            if (negativeModel != null)
            {
                placementModels.Add(negativeModel);
            }
            initModel.placementModels = placementModels;

            // Without management_config, the init model keeps its default management settings.
            if (videoConfig.management_config != null)
            {
                var managementJson = LitJson.JsonMapper.ToJson(videoConfig.management_config);
                initModel.management_config = LitJson.JsonMapper.ToObject<GiftVideoManagementConfigModel>(managementJson);
            }

            return initModel;
        }

        #region PlacementModel
        static string PlacementKey_Global = "global";
        static string PlacementKey_Negative = "negative";

        static GiftVideoPlacementModel globalPlacementModel(GiftVideoPlacementConfig placementConfig)
        {
            var globalConfig = (placementConfig.global == null) ? new List<String>() : placementConfig.global;
            if (globalConfig == null)
            {
                return null;
            }
            var idModel = placementIdModels(globalConfig);
            return new GiftVideoPlacementModel(PlacementKey_Global, idModel);
        }

        static GiftVideoPlacementModel negativePlacementModel(GiftVideoPlacementConfig placementConfig)
        {
            var negativeConfig = (placementConfig.negative == null) ? new List<String>() : placementConfig.negative;
            var idModel = placementIdModels(negativeConfig);
            return new GiftVideoPlacementModel(PlacementKey_Negative, idModel);
        }

        /// <summary>
        /// Builds the ids in list order and skips entries whose network name videoSource does not
        /// recognise; duplicates are kept.
        /// </summary>
        static List<GiftVideoPlacementIdModel> placementIdModels(List<string> config)
        {
            List<GiftVideoPlacementIdModel> models = new List<GiftVideoPlacementIdModel>();
            foreach (string item in config)
            {
                var model = placementIdModel(item);
                if (model != null)
                {
                    models.Add(model);
                }
            }
            return models;
        }

        /// <summary>
        /// Parses one entry of the form network#id#weight. Example: "admob#abc#3" gives admob, id
        /// "abc", weight 3; "vungle" alone gives an empty id and weight 1; fields past the third
        /// are ignored. A weight that parses is used as it stands, including zero or a negative
        /// value.
        /// </summary>
        public static GiftVideoPlacementIdModel placementIdModel(string placementConfig)
        {
            var configSplit = placementConfig.Split(new char[] { '#' });
            string source = configSplit[0];
            int weight = 1;
            string id = string.Empty;
            if (configSplit.Length >= 2)
            {
                id = configSplit[1];
            }
            if (configSplit.Length >= 3)
            {
                // A third field that is empty or not a number keeps the default weight.
                weight = int.TryParse(configSplit[2], out int parsed) ? parsed : 1;
            }
            // An unrecognised network yields null, which placementIdModels drops.
            GiftVideoAdType videoType = videoSource(source);
            if (videoType == GiftVideoAdType.count)
            {
                return null;
            }
            return new GiftVideoPlacementIdModel(videoType, id, weight, 0);
        }

        /// <summary>
        /// Matches exact, case-sensitive lowercase names, and some config names differ from the
        /// enum member they map to, such as facebook to fb_an and mopub to mobpub. The count member
        /// doubles as the not-found result, so any other name, including "Admob" or an empty
        /// string, maps to count.
        /// </summary>
        static GiftVideoAdType videoSource(string platform)
        {
            if (platform == "vungle")
            {
                return GiftVideoAdType.vungle;
            }
            if (platform == "admob")
            {
                return GiftVideoAdType.admob;
            }
            if (platform == "ironsource")
            {
                return GiftVideoAdType.ironsource;
            }
            if (platform == "facebook")
            {
                return GiftVideoAdType.fb_an;
            }
            if (platform == "applovin")
            {
                return GiftVideoAdType.applovin;
            }
            if (platform == "adcolony")
            {
                return GiftVideoAdType.adcolony;
            }
            if (platform == "mobvista")
            {
                return GiftVideoAdType.mobvista;
            }
            if (platform == "appnext")
            {
                return GiftVideoAdType.appnext;
            }
            if (platform == "unity")
            {
                return GiftVideoAdType.unity;
            }
            if (platform == "yeahmobi")
            {
                return GiftVideoAdType.yeahmob;
            }
            if (platform == "apponboard")
            {
                return GiftVideoAdType.apponboard;
            }
            if (platform == "mopub")
            {
                return GiftVideoAdType.mobpub;
            }
            if (platform == "chartboost")
            {
                return GiftVideoAdType.chartboost;
            }
            return GiftVideoAdType.count;
        }
        #endregion
    }
}
