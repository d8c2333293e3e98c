/*
 * Exposes the player's coins, diamonds, chosen skins and visit counts as properties. Each get and
 * set goes straight to CNBPrefsHelper, so nothing is cached and every set is saved at once. The
 * daily load counter is stored together with the date it was written, and NumberFormat turns
 * amounts into display text.
 */
using System;
using CNBCommon;

namespace CNBData
{
    /// <summary>
    /// The player's saved totals and choices.
    /// </summary>
    public class CNBDataMananger : Singleton<CNBDataMananger>
    {
        private const string EnterGameDayKey = "CNB_ENTER_GAME_DAY";

        public int Coin
        {
            get { return CNBPrefsHelper.Instance.GetValue("CNB_COIN", 0); }
            set { CNBPrefsHelper.Instance.SaveValue("CNB_COIN", value); }
        }

        public int Diamond
        {
            get { return CNBPrefsHelper.Instance.GetValue("CNB_DIAMOND", 0); }
            set { CNBPrefsHelper.Instance.SaveValue("CNB_DIAMOND", value); }
        }

        public int CurrentMapSkinID
        {
            get { return CNBPrefsHelper.Instance.GetValue("CNB_CURRENT_MAP_SKIN", 101); }
            set { CNBPrefsHelper.Instance.SaveValue("CNB_CURRENT_MAP_SKIN", value); }
        }

        public int CurrentCannonSkinID
        {
            get { return CNBPrefsHelper.Instance.GetValue("CNB_CURRENT_CANNON_SKIN", 1); }
            set { CNBPrefsHelper.Instance.SaveValue("CNB_CURRENT_CANNON_SKIN", value); }
        }

        public int EnterMainViewTimes
        {
            get { return CNBPrefsHelper.Instance.GetValue("CNB_ENTER_MAIN_VIEW_TIMES", 0); }
            set { CNBPrefsHelper.Instance.SaveValue("CNB_ENTER_MAIN_VIEW_TIMES", value); }
        }

        /// <summary>
        /// Game loads on the current day; a new day starts again from 0.
        /// </summary>
        public int CurReallyDayEnterGameTimes
        {
            get
            {
                // The stored count applies only if it was written today, by local date in
                // yyyy-MM-dd form. With no date saved, or another day saved, it reads as 0.
                // Example: a count of 3 written yesterday reads 0 now, so ++ writes 1 with today's
                // date.
                return CNBPrefsHelper.Instance.GetValue(EnterGameDayKey, "") == DateTime.Now.ToString("yyyy-MM-dd")
                    ? CNBPrefsHelper.Instance.GetValue("CNB_ENTER_GAME_TIMES", 0) : 0;
            }
            set
            {
                // The date is rewritten on every set, so any write, even of 0, starts today's
                // count.
                CNBPrefsHelper.Instance.SaveValue(EnterGameDayKey, DateTime.Now.ToString("yyyy-MM-dd"));
                CNBPrefsHelper.Instance.SaveValue("CNB_ENTER_GAME_TIMES", value);
            }
        }

        public string NumberFormat(int number, bool abbreviate)
        {
            // Abbreviates only when abbreviate is on and the number is 1000 or more. 1500 gives
            // 1.5K and 12345 gives 12.3K, while 999 and every negative number print in full.
            return abbreviate && number >= 1000 ? (number / 1000f).ToString("0.#") + "K" : number.ToString();
        }
    }
}
