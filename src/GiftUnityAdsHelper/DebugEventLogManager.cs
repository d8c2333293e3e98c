/*
 * Collects ad lifecycle events for video and interstitial ads into text logs shown by
 * DebugEventLogView, serving as both the video manager's event delegate and the interstitial
 * delegate. Each event becomes a DebugLogModel whose formatted line is appended to a running
 * string and to a list kept for filtering. The view subscribes to the update events and pulls
 * filtered text. Status and platform names seen so far are shared by both ad types and feed the
 * view's dropdowns. LogDebugInfo entries are gated by a persisted on/off flag, while the delegate
 * callbacks log unconditionally.
 */
using System;
using System.Collections.Generic;
using GiftVideoAds;
using GiftInterstitialAds;
using System.Linq;
using UnityEngine;

namespace GiftUnityAdsHelper
{
    public class DebugEventLogManager : Singleton<DebugEventLogManager>, IGiftVideoManagerEventDelegate, GiftInterstitialAds.ISSInterstitialAdDelegate
    {
        /// <summary>
        /// Sentinel shown as the first dropdown option; as a filter value it means no filtering on
        /// that field.
        /// </summary>
        private static string kAllItemKey = "all";

        #region Status

        /// <summary>
        /// Read once when the class is first used. EnableDebugLog writes the same key, so once
        /// enabled the flag stays on for later launches, and nothing in this class turns it off.
        /// </summary>
        private static bool isDebugEnabled = PlayerPrefs.GetInt("gift_unity_ads_debug_log_enable", 0) != 0;




        /// <summary>
        /// Status and platform names in first-seen order across both ad types, without duplicates;
        /// the Clear methods leave them untouched.
        /// </summary>
        private List<string> statusList = new List<string>();

        private List<string> platformList = new List<string>();




        /// <summary>
        /// Entries kept for filtered queries, while VideoLogs holds the same lines pre-joined for
        /// the unfiltered case.
        /// </summary>
        private List<DebugLogModel> VideoLogList = new List<DebugLogModel>();

        /// <summary>
        /// Starts as null, and appending still works because string concatenation treats null as
        /// empty. It grows until ClearVideoLogs is called.
        /// </summary>
        public string VideoLogs;

        /// <summary>
        /// Holds only DEBUG entries, which never enter VideoLogList and do not raise
        /// VideoLogUpdateEvents.
        /// </summary>
        public string VideoDevDebugLogs;

        /// <summary>
        /// Pretty-printed JSON supplied from outside; while it is null, GetVideoConfig serializes
        /// the live config instead.
        /// </summary>
        private string videoConfig;

        public event DebugEventLogUpdate VideoLogUpdateEvents;

        #endregion
        #region  Interstitial

        private List<DebugLogModel> InterstitialLogList = new List<DebugLogModel>();

        public event DebugEventLogUpdate InterstitialLogUpdateEvents;

        public string IntersitialLogs;

        public string IntersitialDevDebugLogs;

        private string interstitialConfig;

        #endregion
        public static bool isDebugLogEnabled()
        {
            return isDebugEnabled;
        }

        public static void EnableDebugLog()
        {
            isDebugEnabled = true;
            PlayerPrefs.SetInt("gift_unity_ads_debug_log_enable",1);
        }

        #region Button
        /// <summary>
        /// Returns a copy with "all" prepended, so the dropdown's first option means no filter and
        /// callers cannot change the stored list.
        /// </summary>
        public List<string> GetStatusList()
        {
            List<string> global_list = new List<string>(statusList);
            global_list.Insert(0, kAllItemKey);
            return global_list;
        }

        public List<string> GetPlatformList()
        {
            List<string> global_list = new List<string>(platformList);
            global_list.Insert(0, kAllItemKey);
            return global_list;
        }
        #endregion

        #region  logs update


        /// <summary>
        /// Returns early unless debug logging is enabled; isVideo picks which log the entry joins.
        /// </summary>
        public void LogDebugInfo(string platform, string placementId, AdLogStage status,string error, bool isVideo = true)
        {
            if(isDebugLogEnabled() == false)
            {
                return;
            }
            DebugLogModel log = new DebugLogModel(platform,placementId,status,error,isVideo);
            if(isVideo)
            {
                UpdateVideoLogs(log);
            }
            else
            {
                UpdateInterstitialLogs(log);
            }
        }

        /// <summary>
        /// Free-text developer entries get status DEBUG and go only to the dev-debug strings, so
        /// they show up only when the DEBUG status filter is chosen.
        /// </summary>
        public void LogDebugInfo(string debugInfo,  bool isVideo = true)
        {
            if (isDebugLogEnabled() == false)
            {
                return;
            }
            DebugLogModel log = new DebugLogModel(debugInfo,  isVideo);
            if (isVideo)
            {
                UpdateVideoDevDebugLogs(log);
            }
            else
            {
                UpdateInterstitialDevDebugLogs(log);
            }
        }
        #endregion
        #region video
        /// <summary>
        /// Supplied JSON takes precedence; otherwise the helper's current ConfigModel is serialized
        /// with pretty printing on every call.
        /// </summary>
        public string GetVideoConfig()
        {
            if (videoConfig != null)
            {
                return videoConfig;
            }
            var config = GiftVideoAds.GiftVideoAdsHelper.Instance.ConfigModel;
            return JsonUtility.ToJson(config, true);
        }


        public void SetVideoConfigWithPrettyPrintJson(string json)
        {
            this.videoConfig = json;
        }
        /// <summary>
        /// Replaces the list instead of clearing it, then raises the update event so a listening
        /// view redraws empty.
        /// </summary>
        public void ClearVideoLogs()
        {
            VideoLogs = string.Empty;
            VideoDevDebugLogs = string.Empty;
            VideoLogList = new List<DebugLogModel>();
            if (VideoLogUpdateEvents != null)
            {
                VideoLogUpdateEvents();
            }
        }

        /// <summary>
        /// The checks run in this order: both filters "all" returns the pre-joined string; status
        /// DEBUG returns the dev-debug log whatever the platform; otherwise entries are matched by
        /// platform name and by status name as text. Example: status "LoadFailed" with platform
        /// "all" joins only the failed loads, each followed by a blank line. When nothing matches,
        /// the result is null.
        /// </summary>
        public string GetVideoLogs(string status = "all", string platform = "all")
        {
            if (status == kAllItemKey && platform == kAllItemKey)
            {
                return VideoLogs;
            }
            if(status == AdLogStage.DEBUG.ToString())
            {
                return VideoDevDebugLogs;
            }
            string log = null;
            if (platform == kAllItemKey)
            {
                foreach (DebugLogModel videoLog in VideoLogList)
                {
                    if (videoLog.status.ToString() == status)
                    {
                        log += videoLog.log + "\n\n";
                    }
                }
            }
            else if (status == kAllItemKey)
            {
                foreach (DebugLogModel videoLog in VideoLogList)
                {
                    if (videoLog.platform == platform)
                    {
                        log += videoLog.log + "\n\n";
                    }
                }
            }
            else
            {
                foreach (DebugLogModel videoLog in VideoLogList)
                {
                    if (videoLog.platform == platform && videoLog.status.ToString() == status)
                    {
                        log += videoLog.log + "\n\n";
                    }
                }
            }
            return log;
        }

        /// <summary>
        /// Appends to the joined string, records new status and platform names for the dropdowns,
        /// stores the entry for filtering and notifies listeners. An entry with no platform adds no
        /// platform name.
        /// </summary>
        void UpdateVideoLogs(DebugLogModel log)
        {
            VideoLogs = VideoLogs + log.log + "\n\n";
            if (!statusList.Contains(log.status.ToString()))
            {
                statusList.Add(log.status.ToString());
            }
            if (!string.IsNullOrEmpty(log.platform))
            {
                if (!platformList.Contains(log.platform))
                {
                    platformList.Add(log.platform);
                }
            }
            VideoLogList.Add(log);
            if (VideoLogUpdateEvents != null)
            {
                VideoLogUpdateEvents();
            }
        }

        /// <summary>
        /// Unlike UpdateVideoLogs, the entry is neither stored in VideoLogList nor announced
        /// through VideoLogUpdateEvents, so an open view shows it only after its next reload.
        /// </summary>
        void UpdateVideoDevDebugLogs(DebugLogModel log)
        {
            VideoDevDebugLogs = VideoDevDebugLogs + log.log + "\n\n";
            if (!statusList.Contains(log.status.ToString()))
            {
                statusList.Add(log.status.ToString());
            }
            
        }




        /// <summary>
        /// The delegate callbacks below log whether or not debug logging is enabled, and they use
        /// the enum member name as the platform label.
        /// </summary>
        public void videoEvent_didRequest(GiftVideoAdType platform, string placementId)
        {

            DebugLogModel log = new DebugLogModel(platform.ToString(), placementId, AdLogStage.DidRequest, null);
            UpdateVideoLogs(log);
        }
        public void videoEvent_didResponse(GiftVideoAdType platform, string placementId, string error)
        {
            // A null or empty error counts as success.
            AdLogStage stage = string.IsNullOrEmpty(error) ? AdLogStage.LoadOK : AdLogStage.LoadFailed;
            DebugLogModel log = new DebugLogModel(platform.ToString(), placementId, stage, error);
            UpdateVideoLogs(log);
        }

        public void videoEvent_didPlay(GiftVideoAdType platform, string placementId, string error)
        {
            AdLogStage stage = string.IsNullOrEmpty(error) ? AdLogStage.PlayOK : AdLogStage.PlayFailed;
            DebugLogModel log = new DebugLogModel(platform.ToString(), placementId, stage, error);
            UpdateVideoLogs(log);
        }

        public void videoEvent_didImpression(GiftVideoAdType platform, string placementId)
        {
            DebugLogModel log = new DebugLogModel(platform.ToString(), placementId, AdLogStage.Impression, null);
            UpdateVideoLogs(log);
        }

        public void videoEvent_didClose(GiftVideoAdType platform, string placementId, bool receivedReward)
        {
            // The constructor already built the log line without the reward flag, so setting the
            // flag and rebuilding puts reward:True or reward:False into the text, with a fresh
            // timestamp.
            DebugLogModel log = new DebugLogModel(platform.ToString(), placementId, AdLogStage.Close, null);
            log.hasRewardAfterClosed = receivedReward;
            log.BulidLogString();
            UpdateVideoLogs(log);
        }

        public void videoEvent_didClick(GiftVideoAdType platform, string placementId)
        {
            DebugLogModel log = new DebugLogModel(platform.ToString(), placementId, AdLogStage.Click, null);
            UpdateVideoLogs(log);
        }
#endregion




        /// <summary>
        /// Follows the same rule as GetVideoConfig, reading the interstitial helper's ConfigModel.
        /// </summary>
        public string GetInterstitialConfig()
        {
            if (interstitialConfig != null)
            {
                return interstitialConfig;
            }
            var config = GiftInterstitialAds.GiftInterstitialHelper.Instance.ConfigModel;
            return JsonUtility.ToJson(config, true);
        }


        public void SetInterstitialConfigWithPrettyPrintJson(string json)
        {
            this.interstitialConfig = json;
        }



        /// <summary>
        /// Filters the interstitial entries with the same rules and check order as GetVideoLogs,
        /// including returning null when nothing matches.
        /// </summary>
        public string GetInterstitialLogs(string status = "all", string platform = "all")
        {
            if (status == kAllItemKey && platform == kAllItemKey)
            {
                return IntersitialLogs;
            }
            if (status == AdLogStage.DEBUG.ToString())
            {
                return IntersitialDevDebugLogs;
            }
            string log = null;
            if (platform == kAllItemKey)
            {
                foreach (DebugLogModel intersitialLog in InterstitialLogList)
                {
                    if (intersitialLog.status.ToString() == status)
                    {
                        log += intersitialLog.log + "\n\n";
                    }
                }
            }
            else if (status == kAllItemKey)
            {
                foreach (DebugLogModel intersitialLog in InterstitialLogList)
                {
                    if (intersitialLog.platform == platform)
                    {
                        log += intersitialLog.log + "\n\n";
                    }
                }
            }
            else
            {
                foreach (DebugLogModel intersitialLog in InterstitialLogList)
                {
                    if (intersitialLog.platform == platform && intersitialLog.status.ToString() == status)
                    {
                        log += intersitialLog.log + "\n\n";
                    }
                }
            }
            return log;
        }


        public void ClearIntersLogs()
        {
            IntersitialLogs = string.Empty;
            IntersitialDevDebugLogs = string.Empty;
            InterstitialLogList = new List<DebugLogModel>();
            if (InterstitialLogUpdateEvents != null)
            {
                InterstitialLogUpdateEvents();
            }
        }

        /// <summary>
        /// Takes the same steps as UpdateVideoLogs. The status and platform lists are shared with
        /// video, so the dropdown options mix names from both ad types.
        /// </summary>
        void UpdateInterstitialLogs(DebugLogModel log)
        {
            IntersitialLogs = IntersitialLogs + log.log + "\n\n";
            if (!statusList.Contains(log.status.ToString()))
            {
                statusList.Add(log.status.ToString());
            }
            if (!string.IsNullOrEmpty(log.platform))
            {
                if (!platformList.Contains(log.platform))
                {
                    platformList.Add(log.platform);
                }
            }
            InterstitialLogList.Add(log);
            if (InterstitialLogUpdateEvents != null)
            {
                InterstitialLogUpdateEvents();
            }
        }

        /// <summary>
        /// As with video, DEBUG entries skip the list and raise no update event.
        /// </summary>
        void UpdateInterstitialDevDebugLogs(DebugLogModel log)
        {
            IntersitialDevDebugLogs = IntersitialDevDebugLogs + log.log + "\n\n";
            if (!statusList.Contains(log.status.ToString()))
            {
                statusList.Add(log.status.ToString());
            }
        }


        /// <summary>
        /// Only a null error counts as success here, so an empty error string is logged as
        /// LoadFailed, unlike in the video callbacks.
        /// </summary>
        public void InterstitialAdLoaded(SSInterstitialAdPlatform platform, string placementId, string error)
        {
            AdLogStage stage = (error == null) ? AdLogStage.LoadOK : AdLogStage.LoadFailed;
            DebugLogModel log = new DebugLogModel(platform.ToString(), placementId, stage, error, false);
            UpdateInterstitialLogs(log);
        }

        /// <summary>
        /// A loading callback is recorded under the DidRequest stage.
        /// </summary>
        public void InterstitialAdLoading(SSInterstitialAdPlatform platform, string placementId)
        {
            DebugLogModel log = new DebugLogModel(platform.ToString(), placementId, AdLogStage.DidRequest, null, false);
            UpdateInterstitialLogs(log);
        }


        public void InterstitialAdDidShow(SSInterstitialAdPlatform platform, string placementId, string error)
        {
            // As in InterstitialAdLoaded, only a null error means PlayOK.
            AdLogStage stage = (error == null) ? AdLogStage.PlayOK : AdLogStage.PlayFailed;
            DebugLogModel log = new DebugLogModel(platform.ToString(), placementId, stage, error, false);
            UpdateInterstitialLogs(log);
        }

        public void InterstitialAdDidImpression(SSInterstitialAdPlatform platform, string placementId)
        {
            DebugLogModel log = new DebugLogModel(platform.ToString(), placementId, AdLogStage.Impression, null, false);
            UpdateInterstitialLogs(log);
        }

        public void InterstitialAdDidClick(SSInterstitialAdPlatform platform, string placementId)
        {
            DebugLogModel log = new DebugLogModel(platform.ToString(), placementId, AdLogStage.Click, null, false);
            UpdateInterstitialLogs(log);
        }

        public void InterstitialAdDidDismiss(SSInterstitialAdPlatform platform, string placementId)
        {
            DebugLogModel log = new DebugLogModel(platform.ToString(), placementId, AdLogStage.Close, null, false);
            UpdateInterstitialLogs(log);
        }
    }
}
