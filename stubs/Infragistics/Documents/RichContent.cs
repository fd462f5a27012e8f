// Part of the stand-in for Infragistics.Documents.Report: reads the HTML-like rich content (b/strong,
// i/em, u, font size/face/color, span style, br, p/div/center with align) into paragraphs of styled runs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Infragistics.Documents.Report
{
    internal enum ParagraphAlign { Left, Center, Right, Justify }

    internal sealed class RunStyle
    {
        public string Face = "Arial";
        public float Size = 10f;
        public bool Bold, Italic, Underline;
        public Color Color = Color.Black;

        public RunStyle Clone() { return (RunStyle)MemberwiseClone(); }
    }

    internal sealed class RichRun
    {
        public string Text;
        public RunStyle Style;
    }

    internal sealed class RichParagraph
    {
        public ParagraphAlign Align;
        public readonly List<RichRun> Runs = new List<RichRun>();
    }

    internal static class RichContentParser
    {
        private static readonly Regex Token = new Regex(@"<(/?)([a-zA-Z][a-zA-Z0-9]*)([^>]*?)(/?)>|<!--.*?-->|([^<]+)", RegexOptions.Singleline);
        private static readonly Regex Attr = new Regex(@"([a-zA-Z\-]+)\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)");

        public static List<RichParagraph> ParsePlain(string text)
        {
            var result = new List<RichParagraph>();
            foreach (var line in text.Replace("\r\n", "\n").Split('\n'))
            {
                var p = new RichParagraph();
                p.Runs.Add(new RichRun { Text = line, Style = new RunStyle() });
                result.Add(p);
            }
            return result;
        }

        public static List<RichParagraph> Parse(string content)
        {
            var result = new List<RichParagraph>();
            var styles = new Stack<KeyValuePair<string, RunStyle>>();
            var aligns = new Stack<KeyValuePair<string, ParagraphAlign>>();
            var style = new RunStyle();
            var align = ParagraphAlign.Left;
            var current = new RichParagraph { Align = align };
            Action breakParagraph = () =>
            {
                result.Add(current);
                current = new RichParagraph { Align = align };
            };

            foreach (Match m in Token.Matches(content))
            {
                if (m.Groups[5].Success)
                {
                    string text = WebUtility.HtmlDecode(Regex.Replace(m.Groups[5].Value, @"[\r\n\t ]+", " "));
                    if (text.Length > 0) current.Runs.Add(new RichRun { Text = text, Style = style });
                    continue;
                }
                if (!m.Groups[2].Success) continue; // comment
                string tag = m.Groups[2].Value.ToLowerInvariant();
                bool closing = m.Groups[1].Value == "/";
                bool selfClosing = m.Groups[4].Value == "/";
                var attrs = ParseAttributes(m.Groups[3].Value);

                if (tag == "br") { breakParagraph(); continue; }
                bool block = tag == "p" || tag == "div" || tag == "center" || tag == "h1" || tag == "h2" || tag == "h3" || tag == "li" || tag == "tr";

                if (closing)
                {
                    // pop styles up to the matching tag
                    if (ContainsKey(styles, tag))
                    {
                        while (styles.Count > 0)
                        {
                            var top = styles.Pop();
                            style = top.Value;
                            if (top.Key == tag) break;
                        }
                    }
                    if (block)
                    {
                        if (current.Runs.Count > 0) breakParagraph();
                        if (ContainsKey(aligns, tag))
                        {
                            while (aligns.Count > 0)
                            {
                                var top = aligns.Pop();
                                align = top.Value;
                                if (top.Key == tag) break;
                            }
                        }
                        current.Align = align;
                    }
                    continue;
                }

                if (block)
                {
                    if (current.Runs.Count > 0) breakParagraph();
                    aligns.Push(new KeyValuePair<string, ParagraphAlign>(tag, align));
                    string a;
                    if (tag == "center") align = ParagraphAlign.Center;
                    else if (attrs.TryGetValue("align", out a)) align = ParseAlign(a, align);
                    string css;
                    if (attrs.TryGetValue("style", out css))
                    {
                        var ta = Regex.Match(css, @"text-align\s*:\s*([a-z]+)", RegexOptions.IgnoreCase);
                        if (ta.Success) align = ParseAlign(ta.Groups[1].Value, align);
                    }
                    current.Align = align;
                }

                var next = style.Clone();
                bool changes = true;
                switch (tag)
                {
                    case "b": case "strong": next.Bold = true; break;
                    case "i": case "em": next.Italic = true; break;
                    case "u": next.Underline = true; break;
                    case "h1": next.Bold = true; next.Size = 20; break;
                    case "h2": next.Bold = true; next.Size = 16; break;
                    case "h3": next.Bold = true; next.Size = 13; break;
                    case "font":
                        string v;
                        if (attrs.TryGetValue("size", out v)) next.Size = ParseSize(v, next.Size);
                        if (attrs.TryGetValue("face", out v)) next.Face = v.Split(',')[0].Trim();
                        if (attrs.TryGetValue("color", out v)) next.Color = ParseColor(v, next.Color);
                        break;
                    case "span": case "p": case "div": case "center":
                        break;
                    default:
                        changes = false;
                        break;
                }
                string st;
                if (attrs.TryGetValue("style", out st)) { ApplyCss(st, next); changes = true; }
                if (changes && !selfClosing)
                {
                    styles.Push(new KeyValuePair<string, RunStyle>(tag, style));
                    style = next;
                }
            }
            if (current.Runs.Count > 0 || result.Count == 0) result.Add(current);
            return result;
        }

        private static bool ContainsKey<T>(Stack<KeyValuePair<string, T>> stack, string key)
        {
            foreach (var kv in stack) if (kv.Key == key) return true;
            return false;
        }

        private static Dictionary<string, string> ParseAttributes(string text)
        {
            var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match a in Attr.Matches(text))
            {
                string v = a.Groups[2].Value;
                if (v.Length >= 2 && (v[0] == '"' || v[0] == '\'')) v = v.Substring(1, v.Length - 2);
                d[a.Groups[1].Value] = WebUtility.HtmlDecode(v);
            }
            return d;
        }

        private static ParagraphAlign ParseAlign(string a, ParagraphAlign fallback)
        {
            switch (a.Trim().ToLowerInvariant())
            {
                case "left": return ParagraphAlign.Left;
                case "center": return ParagraphAlign.Center;
                case "right": return ParagraphAlign.Right;
                case "justify": return ParagraphAlign.Justify;
                default: return fallback;
            }
        }

        private static float ParseSize(string v, float fallback)
        {
            float f;
            v = v.Trim().ToLowerInvariant().Replace("pt", "").Replace("px", "");
            return float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) && f > 0 ? f : fallback;
        }

        private static Color ParseColor(string v, Color fallback)
        {
            try { return ColorTranslator.FromHtml(v.Trim()); }
            catch (Exception) { return fallback; }
        }

        private static void ApplyCss(string css, RunStyle s)
        {
            foreach (var decl in css.Split(';'))
            {
                int i = decl.IndexOf(':');
                if (i <= 0) continue;
                string name = decl.Substring(0, i).Trim().ToLowerInvariant(), value = decl.Substring(i + 1).Trim();
                switch (name)
                {
                    case "font-weight": s.Bold = value == "bold" || value == "bolder" || value.StartsWith("7") || value.StartsWith("8") || value.StartsWith("9"); break;
                    case "font-style": s.Italic = value == "italic" || value == "oblique"; break;
                    case "text-decoration": s.Underline = value.Contains("underline"); break;
                    case "font-size": s.Size = ParseSize(value, s.Size); break;
                    case "font-family": s.Face = value.Split(',')[0].Trim().Trim('\'', '"'); break;
                    case "color": s.Color = ParseColor(value, s.Color); break;
                }
            }
        }
    }
}
