/*
 * Coin and diamond HUD that other code drives through notifications.
 * CNBUserPackageNotificationConst holds the keys read from notification data. CNBUserPackage finds
 * both currency views by name in Awake, registers for notifications and game status changes in
 * Start and removes all of these in OnDestroy. Notifications show or hide each counter, switch its
 * add image, or tint both, and other views reach the icons through GetIcon to aim coin and diamond
 * animations.
 */
using System.Collections.Generic;
using CNBAnimation;
using CNBGame;
using CNBView;
using UnityEngine;
using UnityEngine.UI;

namespace CNBWindow
{
    public class CNBUserPackageNotificationConst
    {
        /// <summary>
        /// Each key is read from the notification data; a notification may carry several at once.
        /// </summary>
        public const string ShowDiamond = "isShow";
        public const string ShowCoin = "isShowCoin";
        public const string DiamondAddState = "DiamondAddStatu";
        public const string CoinAddState = "HideCoinsAdd";
        /// <summary>
        /// Must be present whenever either add-state key is sent, because it is read without a
        /// check.
        /// </summary>
        public const string WithAnim = "WithAnim";
        public const string ChangeColor = "ChangeColor";
        private const string blackColor = "#00000066";
        private const string blueColor = "#00296766";
    }

    public class CNBUserPackage : MonoSingleton<CNBUserPackage>
    {
        public enum PackageType
        {
            Coin,
            Diamond
        }

        private Dictionary<string, GameObject> _allObjects;
        private CNBDiamondView _diamondView;
        private CNBCoinView _coinView;

        void Awake()
        {
            _allObjects = GameUIUtils.CollectAllGameObjects(gameObject);
            _coinView = _allObjects["CNBCoinView"].GetComponent<CNBCoinView>();
            _diamondView = _allObjects["CNBDiamondView"].GetComponent<CNBDiamondView>();

        }

        void Start()
        {
            NotificationCenter.DefaultCenter.AddObserver(this, CNBGameNotificationConst.OnUserPackageShowStateChange);
            NotificationCenter.DefaultCenter.AddObserver(this, CNBGameNotificationConst.OnUserPackageColorChange);
            MonoSingleton<CNBGameController>.Instance.OnGameStatusChange += OnGameStatusChange;
        }

        void OnGameStatusChange(CNBGameStatus pre, CNBGameStatus cur)
        {
            // Both add images are updated with animation on every status change, passing true only
            // when the new status is Idle.
            bool isIdle = cur == CNBGameStatus.Idle;
            _coinView.UpdateAddImg(isIdle, true);
            _diamondView.UpdateAddImg(isIdle, true);
        }


        public void OnUserPackageShowStateChange(NotificationCenter.Notification notification)
        {
            var data = notification.data;
            if (data != null)
            {
                // Each key is handled on its own, so one notification can change several elements;
                // missing keys leave those elements unchanged.
                if (data.ContainsKey(CNBUserPackageNotificationConst.ShowDiamond))
                {
                    var isShow = (bool)data[CNBUserPackageNotificationConst.ShowDiamond];
                    if (!isShow)
                    {
                        _diamondView.GetComponent<CNBInOutAnim>().Dismiss();
                    }
                    else
                    {
                        _diamondView.GetComponent<CNBInOutAnim>().Show();
                    }
                }
                if (data.ContainsKey(CNBUserPackageNotificationConst.ShowCoin))
                {
                    var isShow = (bool)data[CNBUserPackageNotificationConst.ShowCoin];
                    if (!isShow)
                    {
                        _coinView.GetComponent<CNBInOutAnim>().Dismiss();
                    }
                    else
                    {
                        _coinView.GetComponent<CNBInOutAnim>().Show();
                    }
                }
                if (data.ContainsKey(CNBUserPackageNotificationConst.CoinAddState))
                {
                    // The value is cast straight to bool, so the sender must put a bool under this
                    // key and under WithAnim.
                    var isHide = (bool)data[CNBUserPackageNotificationConst.CoinAddState];
                    var useAnim = (bool)data[CNBUserPackageNotificationConst.WithAnim];
                    _coinView.UpdateAddImg(isHide, useAnim);
                }
                if (data.ContainsKey(CNBUserPackageNotificationConst.DiamondAddState))
                {
                    var isHide = (bool)data[CNBUserPackageNotificationConst.DiamondAddState];
                    var useAnim = (bool)data[CNBUserPackageNotificationConst.WithAnim];
                    _diamondView.UpdateAddImg(isHide, useAnim);
                }
            }
        }

        public void OnUserPackageColorChange(NotificationCenter.Notification notification)
        {
            var data = notification.data;
            if (data != null)
            {
                if (data.ContainsKey(CNBUserPackageNotificationConst.ChangeColor))
                {
                    // The same hex string tints both the coin UI image and the add-diamond image.
                    string color = (string)data[CNBUserPackageNotificationConst.ChangeColor];
                    _coinView.coinUI.GetComponent<Image>().color = ColorUtil.HexToColor(color);
                    _diamondView.addDiamond.GetComponent<Image>().color = ColorUtil.HexToColor(color);

                }

            }
        }

        public void DiamondScaleAnimation()
        {
            _diamondView.DiamondScaleAnimation();
        }

        public void CoinScaleAnimation()
        {
            _coinView.CoinScaleAnimation();
        }

        public Image GetIcon(PackageType type)
        {
            // Starts with the coin icon, so a type not listed in the switch also gets it.
            Image image = _coinView.Icon;
            switch (type)
            {
                case PackageType.Coin:
                    image = _coinView.Icon;
                    break;
                case PackageType.Diamond:
                    image = _diamondView.Icon;
                    break;

            }
            return image;
        }

        private void OnDestroy()
        {
            NotificationCenter.DefaultCenter.RemoveObserver(this, CNBGameNotificationConst.OnUserPackageShowStateChange);
            NotificationCenter.DefaultCenter.RemoveObserver(this, CNBGameNotificationConst.OnUserPackageColorChange);
            MonoSingleton<CNBGameController>.Instance.OnGameStatusChange -= OnGameStatusChange;
        }
    }
}
