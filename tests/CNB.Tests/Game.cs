/*
 * Shared helpers used by every test. Reset wipes global state so one test cannot leak into the
 * next, Launch boots the game through its launch component, and Find, Click and Text reach UI
 * elements by name under a root object. Because that state is global (static singletons,
 * PlayerPrefs, timeScale), the assembly attribute turns off parallel test runs. RecordingLogger
 * gathers tracked events in a static list that each test clears itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CNBView;
using CNBWindow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CNB.Tests
{
    /// <summary>
    /// Starts each test on a new machine: no objects, empty PlayerPrefs in a folder of its own,
    /// new singletons.
    /// </summary>
    public static class Game
    {
        public static void Reset()
        {
            PlayerLoop.Quit();
            // Points the config home at a fixed temp folder before DeleteAll runs, so the wipe
            // empties the prefs kept in that folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "cnb-tests"));
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            GiftCore.Iap.PurchaseManager.Paid = false;
            // Each closed generic Singleton<T> has its own static _instance, so the field is
            // nulled type by type. Only types whose direct base is Singleton<> are matched by this
            // filter.
            foreach (Type type in typeof(CNBLaunch).Assembly.GetTypes().Where(t => t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>)))
            {
                type.BaseType.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        public static GameObject Launch()
        {
            // The new object gets the launch component, then the loop runs half a second so the
            // startup work is done before the test looks.
            GameObject launch = new GameObject("CNBLaunch");
            launch.AddComponent<CNBLaunch>();
            PlayerLoop.Run(0.5f);
            return launch;
        }

        public static GameObject Find(GameObject root, string name)
        {
            return GameUIUtils.CollectAllGameObjects(root)[name];
        }

        public static void Click(GameObject root, string name)
        {
            Find(root, name).GetComponent<Button>().onClick.Invoke();
        }

        public static string Text(GameObject root, string name)
        {
            return Find(root, name).GetComponent<Text>().text;
        }
    }

    /// <summary>
    /// Keeps every custom event as "name key value".
    /// </summary>
    public class RecordingLogger : UnityXiEventLogger, IXiEventLogger
    {
        /// <summary>
        /// Static, so its contents outlive logger instances; every test that reads it clears it
        /// first.
        /// </summary>
        public static readonly List<string> Events = new List<string>();

        /// <summary>
        /// The method is declared with new and the class lists IXiEventLogger again, so calls made
        /// through the interface reach this method. Only key1 and value1 are kept, which is why an
        /// event like "vip_shop action close" is matched as a single string.
        /// </summary>
        public new void xiTrackBehavior(string eventName, string key1 = null, string value1 = null, string key2 = null, string value2 = null, string key3 = null, string value3 = null)
        {
            Events.Add(eventName + " " + key1 + " " + value1);
        }
    }
}
