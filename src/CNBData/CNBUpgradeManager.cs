/*
 * Each upgrade track's level is saved under its own PlayerPrefs key, and its costs come from the
 * upgrade table row for that level.
 */
using System.Collections.Generic;
using System.Linq;
using CNBCommon;
using CNBView;

namespace CNBData
{
    /// <summary>
    /// The saved level of each upgrade and the upgrade table's costs at that level.
    /// </summary>
    public class CNBUpgradeManager : Singleton<CNBUpgradeManager>
    {
        private Dictionary<int, CNBUpgradeModel> levels;

        public void Init()
        {
            // Init must run before any cost is read, or levels is null. Two table rows with the
            // same Level make ToDictionary throw.
            levels = CNBGameDataSetting.Upgrades.ToDictionary(u => u.Level);
        }

        private CNBUpgradeModel Current(MainBottomStatus status)
        {
            // The key ends with the enum name, e.g. CNB_UPGRADE_LEVEL_UpSpeed. An unsaved track is
            // level 1, and a saved level with no table row throws KeyNotFoundException.
            return levels[CNBPrefsHelper.Instance.GetValue("CNB_UPGRADE_LEVEL_" + status, 1)];
        }

        public int CurSpeedCost()
        {
            return Current(MainBottomStatus.UpSpeed).SpeedCost;
        }

        public int CurPowerCost()
        {
            return Current(MainBottomStatus.UpDamege).PowerCost;
        }

        public int CurCoinCost()
        {
            return Current(MainBottomStatus.UpCoin).CoinCost;
        }

        public int CurOfflineCost()
        {
            return Current(MainBottomStatus.UpOffline).OfflineCost;
        }

        public float CurOfflineProperty()
        {
            return Current(MainBottomStatus.UpOffline).OfflineProperty;
        }
    }
}
