/*
 * Indexes skin conditions by ID and keeps the list of unlocked skin IDs, saved in PlayerPrefs as
 * comma-separated text. Init must run first: it rebuilds both from the data table and the saved
 * text, and discards any earlier changes to the list.
 */
using System.Collections.Generic;
using System.Linq;
using CNBData;
using UnityEngine;

namespace CNBGame
{
    /// <summary>
    /// The skins' conditions by ID, the skins waiting to be shown as unlocked, and the saved list
    /// of unlocked skins (on a new machine those of condition Type 0).
    /// </summary>
    public class CNBSkinManager : Singleton<CNBSkinManager>
    {
        private const string UnlockedSkinKey = "CNB_UNLOCKED_SKIN_IDS";
        private const int BlackColor = 1;

        public Dictionary<int, CNBSkinConditionModel> SkinConditionDic = new Dictionary<int, CNBSkinConditionModel>();
        public Dictionary<int, CNBSkinConditionModel> ReadyUnlockSkinDic = new Dictionary<int, CNBSkinConditionModel>();
        public List<int> UnlockedSkinIdList = new List<int>();

        public void Init()
        {
            SkinConditionDic = CNBGameDataSetting.SkinConditions.ToDictionary(s => s.ID);
            // Saved text "101,3" gives [101, 3]. A saved but emptied list stays empty rather than
            // falling back to the Type 0 defaults. Those defaults are written to PlayerPrefs only
            // after the first add or remove.
            UnlockedSkinIdList = PlayerPrefs.HasKey(UnlockedSkinKey)
                ? PlayerPrefs.GetString(UnlockedSkinKey).Split(',').Where(s => s != "").Select(int.Parse).ToList()
                : SkinConditionDic.Values.Where(s => s.Type == 0).Select(s => s.ID).ToList();
        }

        public bool BGIsBlack(int mapId)
        {
            CNBSkinConditionModel map;
            // An ID with no condition counts as not black.
            return SkinConditionDic.TryGetValue(mapId, out map) && map.Color == BlackColor;
        }

        public void AddUnlockedSkinName(int skinId)
        {
            // Duplicates are ignored, and PlayerPrefs is written only when the list changes.
            if (!UnlockedSkinIdList.Contains(skinId))
            {
                UnlockedSkinIdList.Add(skinId);
                Save();
            }
        }

        public void RemoveUnlockedVipSkin(int skinId)
        {
            if (UnlockedSkinIdList.Remove(skinId))
            {
                Save();
            }
        }

        private void Save()
        {
            PlayerPrefs.SetString(UnlockedSkinKey, string.Join(",", UnlockedSkinIdList));
        }
    }
}
