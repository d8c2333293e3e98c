using System;
using UnityEngine;

namespace CNBData
{
    /// <summary>
    /// When the daily reward window may be shown: once a day, from the day's second game load.
    /// </summary>
    public class CNBDailyFunctionDataManager : MonoSingleton<CNBDailyFunctionDataManager>
    {
        private const string DailyRewardShownDayKey = "CNB_DAILY_REWARD_SHOWN_DAY";
        private const int DailyEnterTimesLimit = 2;

        /// <summary>
        /// True once the window queue has shown today's daily reward window; saved with the day.
        /// </summary>
        public bool HasShowDailyRewardInWindowQueue
        {
            get { return PlayerPrefs.GetString(DailyRewardShownDayKey) == DateTime.Now.ToString("yyyy-MM-dd"); }
            set { PlayerPrefs.SetString(DailyRewardShownDayKey, value ? DateTime.Now.ToString("yyyy-MM-dd") : ""); }
        }

        public bool CanShowDailyReward(bool noCheckEnterTimes)
        {
            return !HasShowDailyRewardInWindowQueue
                && (noCheckEnterTimes || CNBDataMananger.Instance.CurReallyDayEnterGameTimes >= DailyEnterTimesLimit);
        }
    }
}
