using System.Linq;
using System.Reflection;
using GiftInterstitialAds;
using GiftUnityAdsDemo;
using GiftUnityAdsHelper;
using GiftVideoAds;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace CNB.Tests
{
    public class AdsHelperTests
    {
        private static GiftVideoInitializationModel Convert(string json)
        {
            return GiftVideoAdConfigConvert.toInitializationModel(LitJson.JsonMapper.ToObject<GiftVideoAdsConfig>(json));
        }

        [Fact]
        public void VideoConfigConvertsToTheSdksInitializationModel()
        {
            GiftVideoInitializationModel model = Convert(@"{
                ""sdk_config"": { ""admob"": { ""app_id"": ""ca-app-1"" } },
                ""placement_config"": { ""global"": [""admob#abc#3"", ""vungle"", ""facebook#fb1"", ""fyber#x""] },
                ""management_config"": { ""cap_reset_interval"": 60, ""placement_cache_count"": { ""global"": 2 } } }");
            Assert.Equal("ca-app-1", model.SDKs.admob.app_id);
            // A "negative" placement is present even though the JSON gives only "global", and it
            // holds no ids.
            Assert.Equal(new[] { "global", "negative" }, model.placementModels.Select(p => p.key));
            // Worked through: "admob#abc#3" gives admob, abc, weight 3; a bare "vungle" gives an
            // empty id and weight 1, hence the two spaces; "facebook" maps to fb_an with weight 1;
            // "fyber#x" is dropped.
            Assert.Equal(new[] { "admob abc 3", "vungle  1", "fb_an fb1 1" }, model.placementModels[0].ids.Select(i => i.type + " " + i.id + " " + i.weight));
            Assert.Empty(model.placementModels[1].ids);
            Assert.Equal(60, model.management_config.cap_reset_interval);
            Assert.Equal(2, model.management_config.placement_cache_count.global);
        }

        [Fact]
        public void BadWeightKeepsTheDefaultAndUnknownSourceOrMissingSectionsAreLeftOut()
        {
            // A weight that is not a number, such as "x", leaves the weight at 1, and an unknown
            // source yields no model at all.
            Assert.Equal(1, GiftVideoAdConfigConvert.placementIdModel("admob#abc#x").weight);
            Assert.Null(GiftVideoAdConfigConvert.placementIdModel("unknown#id#2"));
            // With no "global" list the first placement is empty, and with no management_config
            // section the model's one stays null.
            GiftVideoInitializationModel model = Convert(@"{ ""sdk_config"": {}, ""placement_config"": { ""negative"": [""unity#u1#2""] } }");
            Assert.Empty(model.placementModels[0].ids);
            Assert.Equal(GiftVideoAdType.unity, model.placementModels[1].ids.Single().type);
            Assert.Null(model.management_config);
        }

        private static DebugEventLogManager LogEvents()
        {
            Game.Reset();
            // The flag is a private static, so it is cleared here; otherwise an EnableDebugLog
            // call made in another test would carry over.
            typeof(DebugEventLogManager).GetField("isDebugEnabled", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            DebugEventLogManager manager = DebugEventLogManager.Instance;
            IGiftVideoManagerEventDelegate video = manager;
            ISSInterstitialAdDelegate inters = manager;
            // A null message marks success and becomes a LoadOK line, while "no fill" below makes
            // a LoadFailed line with the message on a line of its own.
            video.videoEvent_didResponse(GiftVideoAdType.admob, "p1", null);
            video.videoEvent_didResponse(GiftVideoAdType.vungle, "p2", "no fill");
            video.videoEvent_didPlay(GiftVideoAdType.vungle, "p2", "broken");
            video.videoEvent_didClose(GiftVideoAdType.admob, "p1", true);
            video.videoEvent_didClick(GiftVideoAdType.admob, "p1");
            inters.InterstitialAdLoaded(SSInterstitialAdPlatform.tapjoy, "i1", null);
            inters.InterstitialAdDidClick(SSInterstitialAdPlatform.tapjoy, "i1");
            return manager;
        }

        [Fact]
        public void DelegateEventsBecomeColouredLinesThatFiltersSelect()
        {
            DebugEventLogManager manager = LogEvents();
            // Lines are coloured by status, green for LoadOK, red for failures and white for the
            // rest, and each one ends in a blank line.
            Assert.Matches("^<color=Green>.*: Video: LoadOK, admob, p1</color>\n\n$", manager.GetVideoLogs("LoadOK", "all"));
            Assert.Matches("^<color=Red>.*: Video: LoadFailed, vungle, p2\nno fill</color>\n\n<color=Red>.*PlayFailed, vungle, p2\nbroken</color>\n\n$", manager.GetVideoLogs("all", "vungle"));
            Assert.Matches("^<color=White>.*Close, admob, p1 reward:True</color>\n\n$", manager.GetVideoLogs("Close", "admob"));
            Assert.Matches("^<color=White>.*: Interstitial: Click, tapjoy, i1</color>\n\n$", manager.GetInterstitialLogs("Click", "tapjoy"));
            // A filter that matches nothing gives null, not an empty string.
            Assert.Null(manager.GetVideoLogs("Click", "vungle"));

            int updates = 0;
            manager.VideoLogUpdateEvents += () => updates++;
            // Clearing raises VideoLogUpdateEvents once; afterwards the unfiltered log is empty,
            // while any filter gives null.
            manager.ClearVideoLogs();
            Assert.Equal(1, updates);
            Assert.Equal("", manager.GetVideoLogs());
            Assert.Null(manager.GetVideoLogs("LoadOK", "all"));
        }

        [Fact]
        public void DebugLinesAreKeptOnlyWhileTheLogIsEnabled()
        {
            DebugEventLogManager manager = LogEvents();
            manager.LogDebugInfo("before");
            // "before" was logged while debug logging was off, so it is not kept under the DEBUG
            // status.
            Assert.Null(manager.GetVideoLogs("DEBUG"));
            DebugEventLogManager.EnableDebugLog();
            manager.LogDebugInfo("after");
            Assert.Matches("^<color=White>.*: Video: after</color>\n\n$", manager.GetVideoLogs("DEBUG"));
        }

        [Fact]
        public void OverlayOpensOnceFiltersShowsConfigAndSwitchesType()
        {
            DebugEventLogManager manager = LogEvents();
            DebugEventLogController.ShowDebugView();
            // The second call must not open a second view; the Dump below counts the clones by
            // splitting on their name.
            DebugEventLogController.ShowDebugView();
            // One frame lets the new view's scripts run Start before the view is searched and
            // read.
            PlayerLoop.Step(0.02f);
            GameObject view = UnityEngine.Object.FindObjectOfType<DebugEventLogView>().gameObject;
            Assert.Single(PlayerLoop.Dump().Split("DebugEventLogView(Clone)").Skip(1));
            Assert.Equal(1, PlayerPrefs.GetInt("gift_unity_ads_debug_log_enable"));

            Dropdown status = Game.Find(view, "StatusDropdown").GetComponent<Dropdown>();
            Assert.Equal(new[] { "all", "LoadOK", "LoadFailed", "PlayFailed", "Close", "Click" }, status.options.Select(o => o.text));
            Assert.Equal(new[] { "all", "admob", "vungle", "tapjoy" }, Game.Find(view, "PlatformDropdown").GetComponent<Dropdown>().options.Select(o => o.text));
            // The stub Dropdown fires onValueChanged only when the value changes, and it starts at
            // 0, so 1 is picked to apply the LoadOK filter.
            status.value = 1;
            Assert.Equal(manager.GetVideoLogs("LoadOK"), Game.Text(view, "Content"));
            Game.Click(view, "LogBtn");
            Assert.Equal(manager.VideoLogs, Game.Text(view, "Content"));
            DebugEventLogController.ProvidePrettyPrintVideoConfigJson("{ \"video\": 1 }");
            Game.Click(view, "ConfigBtn");
            Assert.Equal("{ \"video\": 1 }", Game.Text(view, "Content"));
            Game.Click(view, "TypeBtn");
            Assert.Equal("Type:inters", Game.Text(view, "TypeText"));
            Assert.Equal(manager.GetInterstitialLogs("LoadOK"), Game.Text(view, "Content"));
            GiftInterstitialHelper.Instance.ConfigModel = new GiftInterstitialAdsConfig();
            Game.Click(view, "ConfigBtn");
            // An empty interstitial config is shown as pretty JSON, with its unset
            // placement_config written as null.
            Assert.Contains("\"placement_config\" : null", Game.Text(view, "Content"));
            Game.Click(view, "ClearBtn");
            Assert.Null(Game.Text(view, "Content"));

            Game.Click(view, "CloseBtn");
            // Closing takes effect at the end of this Step, where queued destroys run, so only
            // afterwards does the view read as false.
            PlayerLoop.Step(0.02f);
            Assert.False(view);
            DebugEventLogController.ShowDebugView();
            Assert.True(UnityEngine.Object.FindObjectOfType<DebugEventLogView>());
        }
    }
}
