/*
 * Bootstraps the app. Awake sets up tracking and event logging, fixes input, frame rate and design
 * resolution, and initialises game data and managers. Start then loads the game and shows the home
 * view. Pausing or quitting stores the current time in seconds, and on the next launch Start
 * compares that stamp with now to grant offline coins through the offline-coin view.
 */
using System;
using CNBData;
using CNBGame;
using GiftUnityLaunch;
using UnityEngine;

namespace CNBView
{
    public class CNBLaunch : MonoBehaviour
    {
        /// <summary>
        /// Offline rewards need more than 70 s away, and time beyond 7200 s earns nothing extra.
        /// </summary>
        private const long MinOfflineSec = 70;
        private const long MaxOfflineSec = 7200;

        private void Awake()
        {
            Singleton<AppsFlyerDataManager>.Instance.ConfigureAppsFlyer("YOUR_APPSFLYER_DEV_KEY", string.Empty);
            GameObject trackers = new GameObject("AppsFlyerTrackerCallbacks");
            trackers.AddComponent<AppsFlyerTrackerCallbacks>();
            Singleton<GiftAppLaunchControl>.Instance.StartLaunch(new AppsFlyerTracker());

            UmengEventLogger.ConfigUmeng("YOUR_UMENG_APP_KEY", "default-channel", false);
            Singleton<EventLogger>.Instance.AddEventLogger<UmengEventLogger>();

            Input.multiTouchEnabled = false;
            Application.targetFrameRate = 60;
            WindowManager.SetDesignResolution(new Vector2(1080, 1920));
            CNBGameDataSetting.Init();
            CNBUpgradeManager.Instance.Init();
            CNBSkinManager.Instance.Init();
            CNBSubscribeVIPManager.Instance.InitRemoteConfig();
            // Passes milliseconds: the seconds value times 1000.
            CNBSubscribeVIPManager.Instance.SetCurrentTime(TimeUtils.GetCurrentUTSeconds() * 1000);
        }

        /// <summary>
        /// Pausing saves the same timestamp as quitting, so sending the app to the background also
        /// starts the offline clock.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                OnApplicationQuit();
            }
        }

        private void OnApplicationQuit()
        {
            PlayerPrefs.SetString("UNITY_CNB_OFFLINE_TIME", TimeUtils.GetCurrentUTSeconds().ToString());
        }

        private void Start()
        {
            // The game is loaded before the home view is shown and before offline coins are
            // computed from the upgrade manager.
            MonoSingleton<CNBGameController>.Instance.LoadGame();
            WindowManager.ShowView(CNBViewTypeConst.CNBHomeView);

            if (PlayerPrefs.HasKey("UNITY_CNB_OFFLINE_TIME"))
            {
                long offlineTs = long.Parse(PlayerPrefs.GetString("UNITY_CNB_OFFLINE_TIME", string.Empty));
                if (TimeUtils.GetCurrentUTSeconds() - offlineTs > MinOfflineSec)
                {
                    GameObject offlineCoin = WindowManager.ShowView(CNBViewTypeConst.CNBOfflineCoinView);
                    int currentCoin;
                    // The capped amount of 360 equals 7200/60*3, so the two formulas agree at
                    // exactly 7200 s.
                    if (TimeUtils.GetCurrentUTSeconds() - offlineTs > MaxOfflineSec)
                    {
                        currentCoin = Convert.ToInt32(360 * CNBUpgradeManager.Instance.CurOfflineProperty()); 
                    }
                    else
                    {
                        // Three units per minute away, scaled by the current offline upgrade. For
                        // example, 600 s gives 600/60*3 = 30 times the property.
                        currentCoin = Convert.ToInt32((TimeUtils.GetCurrentUTSeconds() - offlineTs) / 60 * 3 * CNBUpgradeManager.Instance.CurOfflineProperty()); 
                    }
                    offlineCoin.GetComponent<CNBOfflineCoinView>().InitUI(currentCoin);
                }
            }
        }
    }
}
