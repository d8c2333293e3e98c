using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Numbered window layers under WindowManager's root; each layer keeps its views newest last.
/// </summary>
public static class WindowManagerV2
{
    private static readonly Dictionary<int, GameObject> windows = new Dictionary<int, GameObject>();
    private static readonly Dictionary<int, List<KeyValuePair<string, GameObject>>> layers = new Dictionary<int, List<KeyValuePair<string, GameObject>>>();

    /// <summary>
    /// The layer's object, made at that depth under the root when create is set; else null when
    /// the layer has none.
    /// </summary>
    public static GameObject GetWindow(int layer, bool create, int depth)
    {
        GameObject window;
        if ((!windows.TryGetValue(layer, out window) || !window) && create)
        {
            window = new GameObject("Window" + layer);
            window.transform.parent = WindowManager.Root;
            WindowManager.Place(window, depth);
            windows[layer] = window;
        }
        return window ? window : null;
    }

    private static List<KeyValuePair<string, GameObject>> Views(int layer)
    {
        List<KeyValuePair<string, GameObject>> views;
        if (!layers.TryGetValue(layer, out views))
        {
            layers[layer] = views = new List<KeyValuePair<string, GameObject>>();
        }
        views.RemoveAll(v => !v.Value);
        return views;
    }

    /// <summary>
    /// Shows key in the layer: closeOthers first closes the layer's views, reuseOpen returns the
    /// view of that key when it is open, createLayer makes the layer's object when it has none (a
    /// view of a layer without one stands under the root); depth orders it among its siblings.
    /// </summary>
    public static GameObject ShowView(string key, int layer, bool closeOthers, bool reuseOpen, bool createLayer, int depth)
    {
        if (closeOthers)
        {
            Views(layer).ForEach(v => Object.Destroy(v.Value));
            Views(layer).Clear();
        }
        GameObject open = GetView(key, layer);
        if (reuseOpen && open)
        {
            return open;
        }
        GameObject window = GetWindow(layer, createLayer, depth);
        GameObject view = WindowManager.Show(key, window ? window.transform : WindowManager.Root, depth);
        Views(layer).Add(new KeyValuePair<string, GameObject>(key, view));
        return view;
    }

    public static GameObject GetView(string key, int layer)
    {
        return Views(layer).FindLast(v => v.Key == key).Value;
    }

    /// <summary>
    /// Closes the layer's newest view.
    /// </summary>
    public static void CloseView(int layer)
    {
        List<KeyValuePair<string, GameObject>> views = Views(layer);
        if (views.Count > 0)
        {
            Object.Destroy(views[views.Count - 1].Value);
            views.RemoveAt(views.Count - 1);
        }
    }
}
