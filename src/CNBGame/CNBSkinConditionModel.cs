/*
 * Plain record of one skin's unlock condition; the map store filters these by ID and sorts them by
 * Order.
 */
using System.Xml.Serialization;
using UnityEngine;

namespace CNBGame
{
    public class CNBSkinConditionModel
    {
        public int ID;
        //排序
        public int Order;
        public int SkinType;
        public string Name;
        public int Type;
        public int UnlockNumber;
        public string Description;
        public int Color;
    }
}
