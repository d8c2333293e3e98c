/*
 * Map-skin store screen. Start first shows the unlock view for the first pending unlocked skin. It
 * then wires the back, select and tip buttons and fills a scroll list with one item per map skin,
 * sorted by Order. The selected item is whichever child of content sits at the scroll's current
 * index, so child order must match the sorted list built in InitMapItem. Selecting an unlocked map
 * stores its ID and posts a map-skin change notification, while a locked one only closes the
 * store.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CNBData;
using CNBGame;

namespace CNBView
{
    public class CNBMapStoreView : MonoBehaviour
    {
        [SerializeField]
        private Button backBtn;
        [SerializeField]
        private Button selectBtn;
        [SerializeField]
        private Button tipButton;
        [SerializeField]
        private Transform content;
        [SerializeField]
        private CNBScrollContent scrollContent;
        [SerializeField]
        private Text unlockNum;
        [SerializeField]
        private GameObject itemPre;

        /// <summary>
        /// Count of unlocked maps shown in the label. It only ever increases, and InitMapItem runs
        /// once, from Start.
        /// </summary>
        private int curUnlockNum = 0;

        private CNBStoreItem curMapItem { get { return content.GetChild(scrollContent.index).GetComponent<CNBStoreItem>(); } }

        private void Start()
        {
            if (CNBSkinManager.Instance.ReadyUnlockSkinDic.Count > 0)
            {
                CNBSkinConditionModel skinModel = CNBSkinManager.Instance.ReadyUnlockSkinDic.Values.First();
                var unlockMapView = WindowManager.ShowView(CNBViewTypeConst.CNBUnlockMapView);
                unlockMapView.GetComponent<CNBUnlockMapView>().initData(skinModel);
            }
            backBtn.onClick.AddListener(() =>
            {
                WindowManager.CloseView(CNBViewTypeConst.CNBMapSkinView);
            });
            selectBtn.onClick.AddListener(() =>
            {
                // The click is logged for every item, locked or not, before the unlock check.
                Singleton<EventLogger>.Instance.LogEvent("background_page", "action", "click" + curMapItem.CurItemSkinBean.ID);
                if (curMapItem.CurItemSkinBean.HasUnlock)
                {
                    Singleton<EventLogger>.Instance.LogEvent("background_page", "action", "select_"+curMapItem.CurItemSkinBean.ID);
                    CNBDataMananger.Instance.CurrentMapSkinID = curMapItem.CurItemSkinBean.ID;
                    NotificationCenter.DefaultCenter.PostNotification(this, CNBGameNotificationConst.OnMapSkinChange);
                }
                // Closes whether or not the map changed.
                WindowManager.CloseView(CNBViewTypeConst.CNBMapSkinView);
            });

            tipButton.onClick.AddListener(() =>
            {
                // Passes the current item itself, so OnItemClick's ID guard always passes from
                // this button.
                OnItemClick(curMapItem);
            });
            InitMapItem();
        }

        private void InitMapItem()
        {
            Dictionary<int, CNBSkinConditionModel> mapConditionDic = new Dictionary<int, CNBSkinConditionModel>();
            foreach (var kv in CNBSkinManager.Instance.SkinConditionDic)
            {
                // Map skins are recognised from their ID through AdjustSkinType, not from the
                // model's SkinType field.
                if(CNBStoreItem.AdjustSkinType(kv.Value.ID) == CNBStoreItem.SkinType.Map)
                {
                    mapConditionDic.Add(kv.Value.ID, kv.Value);
                }
            }
            // Sorting by Order fixes the child order under content, and curMapItem's index lookup
            // depends on that order.
            var orderedMaps = mapConditionDic.OrderBy(pair=>pair.Value.Order).ToList();
            if(mapConditionDic.Count > 0)
            {
                foreach (var kv in orderedMaps)
                {
                    GameObject itemObj = Instantiate(itemPre, content);
                    // Each item's click callback routes back through OnItemClick.
                    itemObj.GetComponent<CNBStoreItem>().CurItemSkinBean = new CNBStoreItem.StoreSkinBean()
                    {
                        SkinType = CNBStoreItem.SkinType.Map,
                        ID = kv.Value.ID,
                        Name = kv.Value.Name,
                        Type = kv.Value.Type,
                        UnlockNumber = kv.Value.UnlockNumber,
                        Description = kv.Value.Description,
                        HasUnlock = CNBSkinManager.Instance.UnlockedSkinIdList.Contains(kv.Value.ID),
                        OnClick = OnItemClick,
                    };
                    if (CNBSkinManager.Instance.UnlockedSkinIdList.Contains(kv.Value.ID))
                    {
                        curUnlockNum++;
                    }
                }
            }
            // Shows unlocked over total: 3 unlocked of 10 gives "3/10", and with no map skins it
            // shows "0/0".
            unlockNum.text = string.Format("{0}/{1}", curUnlockNum, mapConditionDic.Count);
        }

        private void OnItemClick(CNBStoreItem storeItem)
        {
            // Only the item at the scroll's current index opens the tip. Clicks on other visible
            // items are ignored.
            if (curMapItem.CurItemSkinBean.ID != storeItem.CurItemSkinBean.ID)
                return;
            var unlockTipView = WindowManager.ShowView(CNBViewTypeConst.CNBUnlockTipView);
            unlockTipView.GetComponent<CNBUnlockTipView>().initData(storeItem.CurItemSkinBean);
        }
    }
}
