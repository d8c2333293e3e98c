/*
 * Tests VIP subscription. Covered are the subscribe and reward screens, the terms links and back
 * button, and the home-view entry widget. Also covered are the daily refresh of the revival and
 * popup counts, the order in which the VIP and daily-reward windows open, and the reward coin
 * amount. Purchases succeed only while PurchaseManager.Paid is true; Game.Reset clears it, so a
 * purchase click before it is set must leave the user unsubscribed. Top looks views up in layer 5,
 * where the top window layer places them.
 */
using System;
using CNBData;
using CNBGame;
using CNBView;
using CNBWindow;
using GiftClient;
using GiftCore.Iap;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace CNB.Tests
{
    public class VipTests
    {
        /// <summary>
        /// Keys used both to open these views and to look them up.
        /// </summary>
        private const string SubscribeView = "VIP/CNBSubscribeVIPView";
        private const string RewardView = "VIP/CNBVIPRewardView";

        private static GameObject Top(string key)
        {
            return WindowManagerV2.GetView(key, 5);
        }

        [Fact]
        public void SubscribingUnlocksTheVipCannonAndTheRewardScreenPaysOut()
        {
            Game.Reset();
            Game.Launch();
            GameObject view = Top(SubscribeView);
            Assert.Equal("START FOR FREE", Game.Text(view, "moneyText"));
            Assert.Equal("From 2000 free", Game.Text(view, "Des3Text"));
            // With Paid false, the year button leaves the screen open and vip_state at 0.
            Game.Click(view, "YearSubscribeBtn");
            PlayerLoop.Run(0.5f);
            Assert.True(Top(SubscribeView));
            Assert.False(CNBSubscribeVIPManager.Instance.IsSubscribing);
            Assert.Equal(0, GiftUserInfoCache.Instance.CurrentUser.vip_state);

            // Once Paid is true, subscribing sets vip_state to 1, unlocks cannon 200 and makes it
            // current, then closes the screen within half a second and opens the reward screen.
            PurchaseManager.Paid = true;
            Game.Click(view, "SubscribeBtn");
            Assert.Equal(1, GiftUserInfoCache.Instance.CurrentUser.vip_state);
            Assert.True(CNBSubscribeVIPManager.Instance.IsSubscribing);
            Assert.Contains(200, CNBSkinManager.Instance.UnlockedSkinIdList);
            Assert.Equal(200, CNBDataMananger.Instance.CurrentCannonSkinID);
            PlayerLoop.Run(0.5f);
            Assert.False(Top(SubscribeView));

            GameObject reward = Top(RewardView);
            Assert.Equal("+ 2000", Game.Text(reward, "RewardCount"));
            Assert.Equal("+ 20", Game.Text(reward, "RewardDiamondCount"));
            Game.Click(reward, "GetRewardBtn");
            // The button is disabled right after the click; coins and diamonds are saved within
            // 1.5 s, and the screen closes.
            Assert.False(Game.Find(reward, "GetRewardBtn").GetComponent<Button>().interactable);
            PlayerLoop.Run(1.5f);
            Assert.Equal(2000, PlayerPrefs.GetInt("CNB_COIN"));
            Assert.Equal(20, PlayerPrefs.GetInt("CNB_DIAMOND"));
            Assert.False(Top(RewardView));
        }

        [Fact]
        public void LinksOpenTheirAddressesAndBackLogsClosesAndGoesOn()
        {
            Game.Reset();
            GiftConfigCache.Instance.RemoteConfig.misc_config.subscribe_vip_text_des_switch = false;
            RecordingLogger.Events.Clear();
            EventLogger.Instance.AddEventLogger<RecordingLogger>();
            GameObject view = CNBTopWindow.Instance.ShowView(SubscribeView);
            int backs = 0;
            view.GetComponent<CNBSubscribeVIPView>().OnClickBack = () => backs++;
            PlayerLoop.Run(0.5f);
            // BackBtn stays hidden for the first half second and is showing by 3.5 s.
            Assert.False(Game.Find(view, "BackBtn").activeSelf);
            PlayerLoop.Run(3);
            Assert.True(Game.Find(view, "BackBtn").activeSelf);

            LinkImageText terms = Game.Find(view, "TermsDescription").GetComponent<LinkImageText>();
            // Tags are stripped so that IndexOf counts only visible characters; each click's x is
            // that index plus 3, a point inside the link's text.
            string shown = System.Text.RegularExpressions.Regex.Replace(terms.text, "<[^>]*>", "");
            terms.OnPointerClick(new PointerEventData { position = new Vector2(shown.IndexOf("Privacy Policy") + 3, 0) });
            Assert.Equal("http://policy.example/private-policy/", Application.lastOpenedURL);
            terms.OnPointerClick(new PointerEventData { position = new Vector2(shown.IndexOf("Terms of Use") + 3, 0) });
            Assert.Equal("http://terms.example/terms-of-service-2/", Application.lastOpenedURL);

            // Back calls OnClickBack once, logs the close event and closes the view.
            Game.Click(view, "BackBtn");
            PlayerLoop.Run(0.5f);
            Assert.Equal(1, backs);
            Assert.Contains("vip_shop action close", RecordingLogger.Events);
            Assert.False(CNBTopWindow.Instance.CheckView(SubscribeView));
        }

        [Fact]
        public void WidgetStandsInTheHomeViewFromTheSecondEntryAndLeavesOnSubscribing()
        {
            Game.Reset();
            Game.Launch();
            // Quitting and launching again makes this the second entry; from then on the home view
            // holds the widget as the first child of BottomContainer.
            PlayerLoop.Quit();
            Game.Launch();
            GameObject widget = Game.Find(WindowManager.GetView(CNBViewTypeConst.CNBHomeView), "BottomContainer").transform.GetChild(0).gameObject;
            Game.Click(widget, "EnterBtn");
            GameObject view = Top(SubscribeView);
            Assert.True(Game.Find(view, "OtherSubscribeBtns").activeSelf);
            // Opened from the widget, the screen shows the other subscribe buttons and a subscribe
            // button 660 wide.
            Assert.Equal(660, Game.Find(view, "SubscribeBtn").GetComponent<RectTransform>().sizeDelta.x);

            // Setting IsSubscribing removes the widget on the next step; setting it back does not
            // unlock cannon 200.
            CNBSubscribeVIPManager.Instance.IsSubscribing = true;
            PlayerLoop.Step(0.02f);
            Assert.False(widget);
            CNBSubscribeVIPManager.Instance.IsSubscribing = false;
            Assert.DoesNotContain(200, CNBSkinManager.Instance.UnlockedSkinIdList);
        }

        /// <summary>
        /// Fixes the timezone at 0 so the eight o'clock boundary falls at 08:00 UTC. It saves the
        /// last-open time in seconds, zeroes both counters, and then passes now in milliseconds
        /// (seconds × 1000) to SetCurrentTime, where the refresh is decided.
        /// </summary>
        private static void StartDay(string lastOpen, string now)
        {
            Game.Reset();
            GiftUserInfoCache.Instance.CurrentUser.timezone = 0;
            CNBSubscribeVIPManager.Instance.InitRemoteConfig();
            PlayerPrefs.SetString("CNB_LAST_OPEN_VIP_TIP", TimeUtils.ConvertDateTimeToUTC(DateTime.Parse(lastOpen)).ToString());
            CNBSubscribeVIPManager.Instance.vipDailyRevivalTimes = 0;
            CNBSubscribeVIPManager.Instance.PopupVipWindowInDeadTimes = 0;
            CNBSubscribeVIPManager.Instance.SetCurrentTime(TimeUtils.ConvertDateTimeToUTC(DateTime.Parse(now)) * 1000);
        }

        /// <summary>
        /// A refresh sets both counters to 3 only when an 08:00 boundary lies between lastOpen and
        /// now. From 07:00 to 09:00 on one day crosses it. From 09:00 to 07:00 the next day does
        /// not. From 23:00 to 07:00 two days later does, because the 08:00 in between has passed.
        /// </summary>
        [Theory]
        [InlineData("2026-03-10 07:00", "2026-03-10 09:00", true)]
        [InlineData("2026-03-10 09:00", "2026-03-10 10:00", false)]
        [InlineData("2026-03-10 09:00", "2026-03-11 07:00", false)]
        [InlineData("2026-03-10 09:00", "2026-03-11 08:30", true)]
        [InlineData("2026-03-10 23:00", "2026-03-12 07:00", true)]
        [InlineData("2026-12-31 23:00", "2027-01-01 07:00", false)]
        [InlineData("2026-12-31 23:00", "2027-01-01 09:00", true)]
        public void DailyRefreshComesAtEightInTheUsersTimezone(string lastOpen, string now, bool refreshed)
        {
            StartDay(lastOpen, now);
            Assert.Equal(refreshed ? 3 : 0, CNBSubscribeVIPManager.Instance.vipDailyRevivalTimes);
            Assert.Equal(refreshed ? 3 : 0, CNBSubscribeVIPManager.Instance.PopupVipWindowInDeadTimes);
        }

        /// <summary>
        /// R is the reward view, S the subscribe view and D the daily reward. Each OpenViewInQueue
        /// call opens the next window. A subscriber gets R and then D, a non-subscriber on first
        /// display gets S and then D, and any other case gets D first and then S.
        /// </summary>
        [Theory]
        [InlineData(true, true, "R", "RD")]
        [InlineData(false, true, "S", "SD")]
        [InlineData(false, false, "D", "SD")]
        public void VipAndDailyRewardWindowsOpenInTheirOrder(bool subscribing, bool firstDisplay, string first, string both)
        {
            Game.Reset();
            CNBDataMananger.Instance.CurReallyDayEnterGameTimes = 2;
            CNBSubscribeVIPManager.Instance.IsSubscribing = subscribing;
            CNBSubscribeVIPManager.Instance.IsFirstDisplayUI = firstDisplay;
            CNBSubscribeVIPManager.Instance.InitRemoteConfig();
            // Milliseconds again, as in StartDay.
            CNBSubscribeVIPManager.Instance.SetCurrentTime(TimeUtils.GetCurrentUTSeconds() * 1000);
            Func<string> open = () => (Top(RewardView) ? "R" : "") + (Top(SubscribeView) ? "S" : "") + (WindowManager.GetView("CNBDailyRewardView") ? "D" : "");
            CNBMainViewWindowQueue.Instance.OpenViewInQueue();
            Assert.Equal(first, open());
            CNBMainViewWindowQueue.Instance.OpenViewInQueue();
            Assert.Equal(both, open());
        }

        [Theory]
        [InlineData(1, 2000)]
        [InlineData(3, 13200)]
        public void RewardCoinsDoubleTheUpgradeCostsWhenHalfTheirSumPassesTheConfiguredCount(int level, int coins)
        {
            Game.Reset();
            // Every upgrade type is set to the same level before Init reads them, so the reward
            // depends only on that level: 2000 at level 1 and 13200 at level 3.
            foreach (MainBottomStatus status in Enum.GetValues(typeof(MainBottomStatus)))
            {
                PlayerPrefs.SetInt("CNB_UPGRADE_LEVEL_" + status, level);
            }
            CNBGameDataSetting.Init();
            CNBUpgradeManager.Instance.Init();
            CNBSubscribeVIPManager.Instance.InitRemoteConfig();
            Assert.Equal(coins, CNBSubscribeVIPManager.Instance.GetVipRewardCoinCount());
        }
    }
}
