/*
 * Keeps one instantiated view per key under a lazily made UIRoot and records each placed object's
 * depth so that siblings stay ordered by it. ShowView reuses a live view or loads the prefab and
 * places it. CloseView forgets the key and destroys the view. WindowManagerV2 also uses Show and
 * Place for its own parents.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens views from Resources/&lt;key&gt; under one root object, one view per key; a higher depth
/// stands later among the root's children, so it is drawn on top.
/// </summary>
public static class WindowManager
{
    private static readonly Dictionary<string, GameObject> views = new Dictionary<string, GameObject>();
    private static readonly Dictionary<GameObject, int> depths = new Dictionary<GameObject, int>();
    private static GameObject root;
    private static Vector2 designResolution;

    internal static Transform Root
    {
        get
        {
            if (!root)
            {
                root = new GameObject("UIRoot");
                root.GetComponent<RectTransform>().sizeDelta = designResolution;
            }
            return root.transform;
        }
    }

    public static void SetDesignResolution(Vector2 resolution)
    {
        designResolution = resolution;
        Root.GetComponent<RectTransform>().sizeDelta = resolution;
    }

    public static GameObject ShowView(string key, int depth = 0)
    {
        GameObject view = GetView(key);
        if (!view)
        {
            view = Show(key, Root, depth);
            views[key] = view;
        }
        return view;
    }

    internal static GameObject Show(string key, Transform parent, int depth)
    {
        GameObject view = Object.Instantiate(Resources.Load<GameObject>(key), parent);
        Place(view, depth);
        return view;
    }

    /// <summary>
    /// Moves the object after every sibling of the same or a lower depth.
    /// </summary>
    internal static void Place(GameObject view, int depth)
    {
        Transform parent = view.transform.parent;
        depths[view] = depth;
        int index = 0;
        // Stopping before the last child keeps index valid. For example, with siblings of depth 0,
        // 2 and 5 and a new depth-2 view appended last, index passes 0 and 2 and stops at 5, so
        // the view moves to index 2, just before it.
        while (index < parent.childCount - 1 && DepthOf(parent.GetChild(index).gameObject) <= depth)
        {
            index++;
        }
        view.transform.SetSiblingIndex(index);
    }

    /// <summary>
    /// Children never placed here count as depth 0.
    /// </summary>
    private static int DepthOf(GameObject view)
    {
        int depth;
        return depths.TryGetValue(view, out depth) ? depth : 0;
    }

    public static GameObject GetView(string key)
    {
        GameObject view;
        // A destroyed view compares as null, so ShowView makes a fresh one.
        return views.TryGetValue(key, out view) && view ? view : null;
    }

    public static void CloseView(string key)
    {
        GameObject view = GetView(key);
        // The key is dropped even when its view is already gone.
        views.Remove(key);
        if (view)
        {
            Object.Destroy(view);
        }
    }
}
