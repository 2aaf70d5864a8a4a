// Stand-in for TextMesh Pro (TMPro.TMP_Text, TextMeshProUGUI, TMP_TextInfo, TMP_LinkInfo, TMP_TextUtilities).
// The text keeps its rich-text tags; links are read from its <link=ID>...</link> tags. Layout is the plainest:
// the lines (split at "\n") stack down from the top of the text's RectTransform (its position plus rect, in
// screen pixels), each fontSize high and as wide as the rect; a point on a line hits the first link on that line.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public string text = "";
        public float fontSize = 36f;
        public TMP_TextInfo textInfo => new TMP_TextInfo(text);
    }

    public class TextMeshProUGUI : TMP_Text { }

    public struct TMP_LinkInfo
    {
        internal string id, linkText;
        internal int line;
        public string GetLinkID() => id;
    }

    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo;
        public int lineCount;

        internal TMP_TextInfo(string text)
        {
            string[] lines = text.Split('\n');
            lineCount = lines.Length;
            var links = new List<TMP_LinkInfo>();
            for (int i = 0; i < lines.Length; i++)
                foreach (Match m in Regex.Matches(lines[i], "<link=\"?([^\">]*)\"?>(.*?)</link>"))
                    links.Add(new TMP_LinkInfo { id = m.Groups[1].Value, linkText = Regex.Replace(m.Groups[2].Value, "<[^>]*>", ""), line = i });
            linkInfo = links.ToArray();
        }
    }

    public static class TMP_TextUtilities
    {
        // Index of the link under position (screen pixels), or -1.
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            Rect r = text.transform is RectTransform rt ? rt.rect : new Rect(0, 0, 0, 0);
            Vector3 p = text.transform.position;
            if (position.x < p.x + r.x || position.x > p.x + r.x + r.width) return -1;
            int line = (int)((p.y + r.y + r.height - position.y) / text.fontSize);
            TMP_LinkInfo[] links = text.textInfo.linkInfo;
            for (int i = 0; i < links.Length; i++) if (links[i].line == line && position.y <= p.y + r.y + r.height) return i;
            return -1;
        }
    }
}
