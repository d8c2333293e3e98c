using System.Collections.Generic;
using UnityEngine;

namespace CNBWindow
{
    public static class GameUIUtils
    {
        /// <summary>
        /// Every object below root by name; the first of a repeated name is kept.
        /// </summary>
        public static Dictionary<string, GameObject> CollectAllGameObjects(GameObject root)
        {
            Dictionary<string, GameObject> all = new Dictionary<string, GameObject>();
            Collect(root.transform, all);
            return all;
        }

        private static void Collect(Transform parent, Dictionary<string, GameObject> all)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                all.TryAdd(child.name, child.gameObject);
                Collect(child, all);
            }
        }
    }
}
