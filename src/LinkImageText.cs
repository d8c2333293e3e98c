using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A text whose &lt;a href=NAME&gt;label&lt;/a&gt; links are shown as their labels; a click on a
/// label raises onHrefClick with its NAME.
/// </summary>
public class LinkImageText : Text, IPointerClickHandler
{
    private static readonly Regex HrefRegex = new Regex(@"<a href=([^>\n\s]+)>(.*?)</a>", RegexOptions.Singleline);

    private class HrefInfo
    {
        public int startIndex;
        public int endIndex;
        public string name;
    }

    private readonly List<HrefInfo> m_HrefInfos = new List<HrefInfo>();

    public UnityEvent<string> onHrefClick = new UnityEvent<string>();

    public override string text
    {
        get { return base.text; }
        set
        {
            base.text = value;
            m_HrefInfos.Clear();
            int removed = 0;
            foreach (Match match in HrefRegex.Matches(value))
            {
                int start = match.Index - removed;
                m_HrefInfos.Add(new HrefInfo { startIndex = start, endIndex = start + match.Groups[2].Length, name = match.Groups[1].Value });
                removed += match.Length - match.Groups[2].Length;
            }
        }
    }

    /// <summary>
    /// The click's x is the index of the shown character it lands on.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        int index = (int)eventData.position.x;
        HrefInfo href = m_HrefInfos.Find(h => index >= h.startIndex && index < h.endIndex);
        if (href != null)
        {
            onHrefClick.Invoke(href.name);
        }
    }
}
