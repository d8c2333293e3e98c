/*
 * Checks the first and second boots of the game. The first boot must show the home view, set the
 * frame rate and save an offline timestamp. The first-launch console line must appear only once
 * across both boots. Offline coins are offered with a cap, and none are offered for a short
 * absence.
 */
using System;
using System.IO;
using CNBData;
using CNBGame;
using UnityEngine;
using Xunit;

namespace CNB.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void LaunchOpensHomeTracksFirstLaunchOnceAndPaysOfflineCoins()
        {
            Game.Reset();
            // Console output is captured across both launches so the first-launch message can be
            // counted.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Game.Launch();
            Assert.True(WindowManager.GetView(CNBViewTypeConst.CNBHomeView));
            Assert.Equal("0", Game.Text(WindowManager.GetView(CNBViewTypeConst.CNBHomeView), "CoinText"));
            Assert.Equal(60, Application.targetFrameRate);
            PlayerLoop.Quit();
            // Quitting is expected to save the offline time in UTC seconds, within 5 s of now.
            long saved = long.Parse(PlayerPrefs.GetString("UNITY_CNB_OFFLINE_TIME"));
            Assert.InRange(TimeUtils.GetCurrentUTSeconds() - saved, 0, 5);

            // Moving the saved time 150 s into the past makes the second launch offer 9 coins.
            PlayerPrefs.SetString("UNITY_CNB_OFFLINE_TIME", (saved - 150).ToString());
            Game.Launch();
            Console.SetOut(console);
            // Split returns one more piece than there are occurrences, so 2 means the message
            // appeared exactly once across both launches.
            Assert.Equal(2, output.ToString().Split("AppsFlyer: first launch").Length);
            GameObject offline = WindowManager.GetView(CNBViewTypeConst.CNBOfflineCoinView);
            Assert.Equal("9", Game.Text(offline, "CoinText"));
            Game.Click(offline, "GetBtn");
            PlayerLoop.Step(0.02f);
            Assert.Equal(9, CNBDataMananger.Instance.Coin);
            Assert.False(WindowManager.GetView(CNBViewTypeConst.CNBOfflineCoinView));
        }

        [Theory]
        [InlineData(8000, "540")]
        [InlineData(60, null)]
        public void OfflineCoinsAreCappedAtTwoHoursAndNoneWithinSeventySeconds(long away, string coins)
        {
            Game.Reset();
            PlayerPrefs.SetString("UNITY_CNB_OFFLINE_TIME", (TimeUtils.GetCurrentUTSeconds() - away).ToString());
            Game.Launch();
            GameObject offline = WindowManager.GetView(CNBViewTypeConst.CNBOfflineCoinView);
            Assert.Equal(coins, offline ? Game.Text(offline, "CoinText") : null);
        }
    }
}
