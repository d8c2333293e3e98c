/*
 * Setting CurItemSkinBean writes the skin's name and shows the lock image while the skin is not
 * unlocked. A button click passes this item to the bean's OnClick. The listener reads the bean
 * only at click time, so it must be set before any click.
 */
using System;
using CNBGame;
using UnityEngine;
using UnityEngine.UI;

namespace CNBView
{
    /// <summary>
    /// One skin in a store: shows its name and whether it is locked; a click hands the item to
    /// its bean's OnClick.
    /// </summary>
    public class CNBStoreItem : MonoBehaviour
    {
        public enum SkinType
        {
            Cannon,
            Map,
        }

        public class StoreSkinBean
        {
            public SkinType SkinType;
            public int ID;
            public string Name;
            public int Type;
            public int UnlockNumber;
            public string Description;
            public bool HasUnlock;
            public Action<CNBStoreItem> OnClick;
        }

        [SerializeField]
        private Text nameText;
        [SerializeField]
        private GameObject lockImg;
        [SerializeField]
        private Button button;

        private StoreSkinBean _curItemSkinBean;

        public StoreSkinBean CurItemSkinBean
        {
            get { return _curItemSkinBean; }
            set
            {
                _curItemSkinBean = value;
                nameText.text = value.Name;
                lockImg.SetActive(!value.HasUnlock);
            }
        }

        public static SkinType AdjustSkinType(int skinId)
        {
            // Casts the condition's SkinType number to the enum: 0 is Cannon, 1 is Map. Needs
            // CNBSkinManager.Init first, and throws KeyNotFoundException for an unknown ID.
            return (SkinType)CNBSkinManager.Instance.SkinConditionDic[skinId].SkinType;
        }

        private void Start()
        {
            button.onClick.AddListener(() => CurItemSkinBean.OnClick(this));
        }
    }
}
