/*
 * Tests the coin and diamond counters on the home view, and the two window layers. Post sends a
 * notification and then runs the loop for 0.3 s so any animated change settles before the check.
 * The payloads show that a key left out keeps its earlier setting and that a null payload changes
 * nothing. Game-status changes hide and show the add images, and the coin icon pulses and returns
 * to scale 1. Normal and top window layers open, report and close their views. The top layer also
 * shows the play guide.
 */
using System.Collections;
using CNBGame;
using CNBWindow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace CNB.Tests
{
    public class UserPackageTests
    {
        /// <summary>
        /// Set by LaunchHome and static, so every test that reads it must call LaunchHome first.
        /// </summary>
        private static GameObject home;

        private static void Post(string name, Hashtable data)
        {
            NotificationCenter.DefaultCenter.PostNotification(null, name, data);
            PlayerLoop.Run(0.3f);
        }

        private static bool Active(string name)
        {
            return Game.Find(home, name).activeSelf;
        }

        private static void LaunchHome()
        {
            Game.Reset();
            Game.Launch();
            home = WindowManager.GetView(CNBViewTypeConst.CNBHomeView);
        }

        [Fact]
        public void NotificationsHideAndShowTheCountersAndTheirAddImages()
        {
            LaunchHome();
            // isShow on its own hides the diamond counter and leaves the coin counter showing.
            Post(CNBGameNotificationConst.OnUserPackageShowStateChange, new Hashtable { { "isShow", false } });
            Assert.False(Active("CNBDiamondView"));
            Assert.True(Active("CNBCoinView"));
            // isShowCoin controls the coin counter separately, and isShow true brings the diamonds
            // back.
            Post(CNBGameNotificationConst.OnUserPackageShowStateChange, new Hashtable { { "isShowCoin", false }, { "isShow", true } });
            Assert.False(Active("CNBCoinView"));
            Assert.True(Active("CNBDiamondView"));
            Post(CNBGameNotificationConst.OnUserPackageShowStateChange, new Hashtable { { "isShowCoin", true } });
            Assert.True(Active("CNBCoinView"));

            // HideCoinsAdd false leaves AddCoin inactive, while DiamondAddStatu true shows
            // AddDiamond.
            Post(CNBGameNotificationConst.OnUserPackageShowStateChange, new Hashtable { { "HideCoinsAdd", false }, { "DiamondAddStatu", true }, { "WithAnim", true } });
            Assert.False(Active("AddCoin"));
            Assert.True(Active("AddDiamond"));
            // A null payload must leave both add images as they were.
            Post(CNBGameNotificationConst.OnUserPackageShowStateChange, null);
            Assert.False(Active("AddCoin"));
            Assert.True(Active("AddDiamond"));
        }

        [Fact]
        public void ColourAndGameStatusChangesReachTheAddImagesAndIconsPulse()
        {
            LaunchHome();
            // The string is read as RGBA hex, each pair divided by 255, as the expected colour
            // below shows.
            Post(CNBGameNotificationConst.OnUserPackageColorChange, new Hashtable { { "ChangeColor", "#00296766" } });
            Color blue = new Color(0, 0x29 / 255f, 0x67 / 255f, 0x66 / 255f);
            Assert.Equal(blue, Game.Find(home, "AddCoin").GetComponent<Image>().color);
            Assert.Equal(blue, Game.Find(home, "AddDiamond").GetComponent<Image>().color);

            // GameContinue hides both add images, and LoadGame shows them again.
            MonoSingleton<CNBGameController>.Instance.GameContinue();
            Assert.False(Active("AddCoin") || Active("AddDiamond"));
            MonoSingleton<CNBGameController>.Instance.LoadGame();
            Assert.True(Active("AddCoin") && Active("AddDiamond"));

            Image coinIcon = CNBUserPackage.Instance.GetIcon(CNBUserPackage.PackageType.Coin);
            Assert.Same(Game.Find(home, "CoinIcon").GetComponent<Image>(), coinIcon);
            Assert.Same(Game.Find(home, "DiamondIcon").GetComponent<Image>(), CNBUserPackage.Instance.GetIcon(CNBUserPackage.PackageType.Diamond));
            // About 0.1 s into the pulse the coin icon is scaled above 1.1; 0.2 s later it is back
            // at exactly 1.
            CNBUserPackage.Instance.CoinScaleAnimation();
            PlayerLoop.Step(0.1f);
            PlayerLoop.Step(0.001f);
            Assert.True(coinIcon.transform.localScale.x > 1.1f);
            PlayerLoop.Run(0.2f);
            Assert.Equal(1, coinIcon.transform.localScale.x);
        }

        [Fact]
        public void WindowLayersShowCheckAndCloseTheirViews()
        {
            Game.Reset();
            // CheckView reports whether the view is open in that layer; it is true after ShowView
            // and false after CloseView.
            CNBNormalWindow.Instance.ShowView(CNBViewTypeConst.CNBUnlockTipView);
            Assert.True(CNBNormalWindow.Instance.CheckView(CNBViewTypeConst.CNBUnlockTipView));
            CNBNormalWindow.Instance.CloseView(CNBViewTypeConst.CNBUnlockTipView);
            Assert.False(CNBNormalWindow.Instance.CheckView(CNBViewTypeConst.CNBUnlockTipView));

            // CreateWindow runs before the top layer shows anything. Its views sit under Window5,
            // matching the layer index 5 that WindowManagerV2 lookups use.
            CNBTopWindow.Instance.CreateWindow();
            GameObject view = CNBTopWindow.Instance.ShowView(CNBViewTypeConst.CNBUnlockMapView);
            Assert.Equal("Window5", view.transform.parent.name);
            Assert.True(CNBTopWindow.Instance.CheckView(CNBViewTypeConst.CNBUnlockMapView));
            CNBTopWindow.Instance.CloseView(CNBViewTypeConst.CNBUnlockMapView);
            Assert.False(CNBTopWindow.Instance.CheckView(CNBViewTypeConst.CNBUnlockMapView));

            GameObject brick = new GameObject("Brick7");
            // Two guide calls leave one guide view showing the second state: the tip reads guide 2
            // and the hand sits at x 30.
            CNBTopWindow.Instance.ShowPlayGameGuide(new Vector3(10, 20, 0), brick, true);
            CNBTopWindow.Instance.ShowPlayGameGuide(new Vector3(30, 20, 0), brick, false);
            GameObject guide = WindowManagerV2.GetView("CNBGuideView", 5);
            Assert.Equal("Guide 2: swipe right to hit Brick7", Game.Text(guide, "Tip"));
            Assert.Equal(30, Game.Find(guide, "Hand").transform.localPosition.x);
        }
    }
}
