using System;
using UnityEngine;

public static class ColorUtil
{
    /// <summary>
    /// "#RRGGBB" or "#RRGGBBAA"; alpha is 1 when left out.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        hex = hex.TrimStart('#');
        Func<int, float> channel = i => Convert.ToInt32(hex.Substring(i, 2), 16) / 255f;
        return new Color(channel(0), channel(2), channel(4), hex.Length >= 8 ? channel(6) : 1);
    }
}
