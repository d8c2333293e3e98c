/*
 * Loads a prefab by its Resources path; Resources.Load gives null when nothing matches.
 */
using UnityEngine;

namespace CNBUtil
{
    public static class AssetUtils
    {
        public static GameObject GetView(string path)
        {
            return Resources.Load<GameObject>(path);
        }
    }
}
