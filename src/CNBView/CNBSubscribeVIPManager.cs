/*
 * Decides when the VIP subscription offer and the daily reward window open on the main view, and
 * keeps the VIP state and daily counters. Two inputs arrive in either order: InitRemoteConfig
 * loads the remote VIP settings and SetCurrentTime supplies the server clock. Whichever arrives
 * second queues the windows in an order that depends on subscription state, and each call then
 * checks whether the 8 o'clock daily boundary has passed and, if so, resets the daily counters.
 * Counters and timestamps are kept through CNBPrefsHelper, so they survive restarts, and
 * subscription changes are broadcast through OnSubscriptionStatuChange.
 */
using System;
using GiftClient;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Purchasing;
using CNBData;
using CNBWindow;
using CNBCommon;
using CNBGame;
using Random = System.Random;

namespace CNBView
{
    public class CNBSubscribeVIPManager : Singleton<CNBSubscribeVIPManager>
    {
        #region consts

        /// <summary>
        /// Holds the local time of the last daily reset as a string of whole seconds; "0" means
        /// never reset.
        /// </summary>
        private const string CNB_LAST_OPEN_VIP_TIP = "CNB_LAST_OPEN_VIP_TIP";
        private const string CNB_VIP_DAILY_REVIVAL_TIMES = "CNB_VIP_DAILY_REVIVAL_TIMES";
        private const string CNB_POPUP_VIP_WINDOW_IN_DEAD_TIMES = "CNB_POPUP_VIP_WINDOW_IN_DEAD_TIMES";
        private const string CNB_VIP_FIRST_DISPLAY_UI = "CNB_VIP_FIRST_UI";

        public const string CNBVipWidgetPrefabPath = "VIP/CNBVIPWidget";

        /// <summary>
        /// Number of game entries in the current day needed before the VIP window is queued when
        /// the entry count is checked.
        /// </summary>
        private const int DailyEnterTimesLimit = 2;

        #endregion
        /// <summary>
        /// Server time shifted by the user's timezone, set in SetCurrentTime; it keeps its default
        /// value until then.
        /// </summary>
        private DateTime curDateTime;

        /// <summary>
        /// Stays false until remote config is read, so every daily check returns false before that.
        /// </summary>
        private bool vipEnable;

        private bool _isSubscribing;
        public bool IsSubscribing
        {
            get { return _isSubscribing; }
            // Setting this also unlocks or removes the VIP cannon skin and notifies listeners, for
            // example CNBVIPWidget, which destroys itself on true.
            set
            {
                _isSubscribing = value;
                ChangeVipCannonStatu(value);

                if (OnSubscriptionStatuChange != null)
                {
                    OnSubscriptionStatuChange(value);
                }
            }
        }

        public bool IsFirstDisplayUI
        {
            // Defaults to true until the subscribe view first shows its free-trial caption and
            // sets it to false.
            get { return GetValue(CNB_VIP_FIRST_DISPLAY_UI, true); }
            set { SaveValue(CNB_VIP_FIRST_DISPLAY_UI, value); }
        }

        private string lastOpenVipTipTime
        {
            get { return GetValue(CNB_LAST_OPEN_VIP_TIP, "0"); }
            set { SaveValue(CNB_LAST_OPEN_VIP_TIP, value); }
        }

        public int vipDailyRevivalTimes
        {
            get { return GetValue(CNB_VIP_DAILY_REVIVAL_TIMES, vipDailyRevivalDefaultTimes); }
            set { SaveValue(CNB_VIP_DAILY_REVIVAL_TIMES, value); }
        }

        public int PopupVipWindowInDeadTimes
        {
            get { return GetValue(CNB_POPUP_VIP_WINDOW_IN_DEAD_TIMES, popupVipWindowInDeadDefaultTimes); }
            set { SaveValue(CNB_POPUP_VIP_WINDOW_IN_DEAD_TIMES, value); }
        }

        /// <summary>
        /// Hour of the local day at which daily VIP data rolls over.
        /// </summary>
        private int DailyRefreshTime = 8;
        public int VipCannonID = 200;

        public int vipRewardCoinCount = 2000;
        public int vipRewardDiamondCount = 20;

        public int vipEachGameRevivalTimes = 2;
        public int vipDailyRevivalDefaultTimes = 3;
        private int popupVipWindowInDeadDefaultTimes = 3;
        /// <summary>
        /// Stays true for the life of the manager once the daily reward is queued, so it is never
        /// queued twice.
        /// </summary>
        private bool DailyRewardHadEnqueue = false;
        public bool HasInitRemoteConfig = false;
        private bool HasGetCurTime = false;


        public Action<bool> OnSubscriptionStatuChange;
        private GiftMiscConfig.SubscribeVipConfig SubscribeVipConfig;
        public void InitRemoteConfig()
        {
            // A missing VIP section in the remote config leaves the feature disabled and
            // HasInitRemoteConfig false.
            SubscribeVipConfig = Singleton<GiftConfigCache>.Instance.RemoteConfig.misc_config.subscribe_vip_config;
            if (SubscribeVipConfig == null)
            {
                return;
            }

            InitData();

            HasInitRemoteConfig = true;

            // Windows are queued before ResetDailyData, because the reset stamps the current time
            // and the daily check would then return false and the VIP window would not be queued.
            if (HasGetCurTime && HasInitRemoteConfig)
            {
                SubscribeAndDailyRewardOpenOrder();
            }

            if (CheckVipDailyRefreshTime())
            {
                ResetDailyData();
            }
        }

        private void InitData()          //初始化vip数据
        {
            vipEnable = SubscribeVipConfig.enable;
            vipDailyRevivalDefaultTimes = SubscribeVipConfig.daily_revival_times;
            vipEachGameRevivalTimes = SubscribeVipConfig.each_game_revival_times;
            vipRewardCoinCount = SubscribeVipConfig.vip_reward_coin_count;
            vipRewardDiamondCount = SubscribeVipConfig.vip_reward_diamond_count;
        }

        public bool CanShowVipWidget()
        {
            if (!vipEnable) { return false; }
            if (IsSubscribing)
            {
                return false;
            }

            // The widget appears only from the second entry to the main view onward, and never
            // while subscribed.
            return HasInitRemoteConfig && CNBDataMananger.Instance.EnterMainViewTimes > 1;
        }

        public bool CanShowVipCannonInStore()
        {
            return vipEnable;
        }

        public void SetCurrentTime(long utcTime)
        {
            // utcTime is in milliseconds, so it is divided by 1000 before conversion, then moved
            // by the user's timezone offset in hours.
            curDateTime = TimeUtils.ConvertUTCSecondToDateTime(utcTime / 1000)
            .AddHours(Singleton<GiftUserInfoCache>.Instance.CurrentUser.timezone);

            HasGetCurTime = true;
            if (HasGetCurTime && HasInitRemoteConfig)
            {
                SubscribeAndDailyRewardOpenOrder();
            }

            if (CheckVipDailyRefreshTime())
            {
                ResetDailyData();
            }
        }

        public int GetVipRewardCoinCount()
        {
            // The sum of the four current upgrade costs.
            var coin = Singleton<CNBUpgradeManager>.Instance.CurCoinCost()
                       + Singleton<CNBUpgradeManager>.Instance.CurOfflineCost()
                       + Singleton<CNBUpgradeManager>.Instance.CurSpeedCost()
                       + Singleton<CNBUpgradeManager>.Instance.CurPowerCost();

            // Example: with costs summing to 6000 and a configured reward of 2000, 6000 / 2 = 3000
            // > 2000, so 12000 is returned; a sum of 3000 gives 1500, so 2000 is returned.
            if (coin / 2 > vipRewardCoinCount)
            {
                return coin * 2;
            }
            return vipRewardCoinCount;
        }
        public int GetVipRewardDiamondCount()
        {
            return vipRewardDiamondCount;
        }
        private bool CheckVipDailyRefreshTime(bool noCheckEnterTimes = true)
        {
            if (!vipEnable) { return false; }
            var enterGameTimes = CNBDataMananger.Instance.CurReallyDayEnterGameTimes;
            // With the default true the entry count is forced to the limit, so only the time test
            // below decides.
            if (noCheckEnterTimes)
            {
                enterGameTimes = DailyEnterTimesLimit;
            }
            if (enterGameTimes < DailyEnterTimesLimit)
            {
                return false;
            }
            var lastOpenTime = TimeUtils.ConvertUTCSecondToDateTime(Convert.ToInt64(lastOpenVipTipTime));
            // Across a year change, it is enough that more than DailyRefreshTime hours (8 × 3600
            // seconds) have passed since the last reset.
            if (curDateTime.Year > lastOpenTime.Year
            && TimeUtils.ConvertDateTimeToUTC(curDateTime) - Convert.ToInt64(lastOpenVipTipTime) > 3600 * DailyRefreshTime)
            {
                return true;
            }
            else if (curDateTime.Year == lastOpenTime.Year)
            {
                // Example: last reset on day 100 at 10:00. On day 102 at any hour this is true; on
                // day 101 at 07:00 it is false and at 09:00 true; on day 100 it is true only if
                // the last reset was before 08:00 and the current hour is 8 or later.
                if (curDateTime.DayOfYear - lastOpenTime.DayOfYear > 1)
                {
                    return true;
                }
                else if (curDateTime.DayOfYear - lastOpenTime.DayOfYear == 1)
                {
                    if (curDateTime.Hour >= DailyRefreshTime)
                    {
                        return true;
                    }
                }
                else if (curDateTime.DayOfYear == lastOpenTime.DayOfYear)
                {
                    if (curDateTime.Hour >= DailyRefreshTime && lastOpenTime.Hour < DailyRefreshTime)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void ResetDailyData()
        {
            // Stamping the current time makes CheckVipDailyRefreshTime return false until the next
            // 8 o'clock boundary.
            lastOpenVipTipTime = TimeUtils.ConvertDateTimeToUTC(curDateTime).ToString();
            vipDailyRevivalTimes = vipDailyRevivalDefaultTimes;
            PopupVipWindowInDeadTimes = popupVipWindowInDeadDefaultTimes;
        }


        private void SubscribeAndDailyRewardOpenOrder()
        {

            // A subscriber sees the VIP window first, then the daily reward without the entry
            // count check. On first display the VIP window also comes first, but the daily reward
            // needs its entry count. Otherwise the daily reward comes first and the VIP window
            // waits for two entries today.
            if (IsSubscribing)
            {
                VipViewEnqueue();
                DailyRewardViewEnqueue(true);
            }
            else if (IsFirstDisplayUI)
            {
                VipViewEnqueue();
                DailyRewardViewEnqueue();
            }
            else
            {
                DailyRewardViewEnqueue(true);
                VipViewEnqueue(false);
            }
        }

        private void VipViewEnqueue(bool noCheckEnterTimes = true)
        {
            if (CheckVipDailyRefreshTime(noCheckEnterTimes))
            {
                MonoSingleton<CNBMainViewWindowQueue>.Instance.EnQueue(WindowType.VipSubscribeView);
            }
        }
        private void DailyRewardViewEnqueue(bool noCheckEnterTimes = false)
        {
            // The reward is queued only when the daily function manager allows it and nothing has
            // queued it yet from here or elsewhere.
            if (MonoSingleton<CNBDailyFunctionDataManager>.Instance.CanShowDailyReward(noCheckEnterTimes) && !DailyRewardHadEnqueue && !MonoSingleton<CNBDailyFunctionDataManager>.Instance.HasShowDailyRewardInWindowQueue)
            {
                MonoSingleton<CNBMainViewWindowQueue>.Instance.EnQueue(WindowType.DailyReward);
                DailyRewardHadEnqueue = true;
            }
        }

        private void ChangeVipCannonStatu(bool isSubscribing)
        {
            if (isSubscribing)
            {
                Singleton<CNBSkinManager>.Instance.AddUnlockedSkinName(VipCannonID);
            }
            else
            {
                Singleton<CNBSkinManager>.Instance.RemoveUnlockedVipSkin(VipCannonID);
            }
        }

        #region UserDefaults Cache

        private void SaveValue<T>(string key, T value)
        {
            CNBPrefsHelper.Instance.SaveValue(key, value);
        }

        private T GetValue<T>(string key, T defaultValue)
        {
            return CNBPrefsHelper.Instance.GetValue(key, defaultValue);
        }

        #endregion

    }
}
