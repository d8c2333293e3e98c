using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using CNBGame;

namespace CNBData
{
    /// <summary>
    /// The data tables shipped in Resources: the skins' unlock conditions and the upgrade costs.
    /// </summary>
    public static class CNBGameDataSetting
    {
        public static List<CNBSkinConditionModel> SkinConditions;
        public static List<CNBUpgradeModel> Upgrades;

        public static void Init()
        {
            SkinConditions = Read<List<CNBSkinConditionModel>>("SkinCondition", "SkinConditions");
            Upgrades = Read<List<CNBUpgradeModel>>("UpgradeData", "Upgrades");
        }

        private static T Read<T>(string table, string root)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(root));
            using (Stream stream = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Resources", table + ".xml")))
            {
                return (T)serializer.Deserialize(stream);
            }
        }
    }

    /// <summary>
    /// One upgrade level: the cost of each upgrade at it, and the offline earnings factor.
    /// </summary>
    public class CNBUpgradeModel
    {
        public int Level;
        public int SpeedCost;
        public int PowerCost;
        public int CoinCost;
        public int OfflineCost;
        public float OfflineProperty;
    }
}
