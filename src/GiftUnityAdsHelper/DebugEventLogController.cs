/*
 * Opens and closes the on-screen debug log view and passes pretty-printed config JSON to the
 * shared log manager. ShowDebugView keeps at most one view alive through the static reference.
 * Before creating the view it turns on debug logging, which also persists the setting for later
 * launches.
 */
using UnityEngine;

namespace GiftUnityAdsHelper
{
    public class DebugEventLogController
    {
        static GameObject debugView = null;

        public DebugEventLogController()
        {
            ShowDebugView();
        }

        public static void ShowDebugView()
        {
            if (debugView != null)
            {
                return;
            }
            DebugEventLogManager.EnableDebugLog();

            // The prefab is loaded by name from a Resources folder and placed at the scene root.
            GameObject prefab = Resources.Load<GameObject>("DebugEventLogView");
            GameObject obj = GameObject.Instantiate(prefab);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.parent = null;
            debugView = obj;
        }

        /// <summary>
        /// The stored JSON replaces the serialized ConfigModel on the view's config tab.
        /// </summary>
        public static void ProvidePrettyPrintVideoConfigJson(string json)
        {
            Singleton<DebugEventLogManager>.Instance.SetVideoConfigWithPrettyPrintJson(json);
        }

        public static void ProvidePrettyPrintInterstitialConfigJson(string json)
        {
            Singleton<DebugEventLogManager>.Instance.SetInterstitialConfigWithPrettyPrintJson(json);
        }

        public static void DismissDebugView()
        {
            // The static reference is not cleared here; once the view is destroyed it compares equal
            // to null, so a later ShowDebugView opens a new one.
            if (debugView != null)
            {
                GameObject.Destroy(debugView);
            }
        }
    }
}
