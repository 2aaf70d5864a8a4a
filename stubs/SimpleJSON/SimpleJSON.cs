// Stand-in for the SimpleJSON library: only the members this project calls, written from its callers.
// It parses JSON text into nodes and writes them back; the node kinds come from the project's own JSONNodeType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SimpleJSON
{
    public abstract class JSONNode : IEnumerable
    {
        public abstract JSONNodeType Tag { get; }
        /// <summary>
        /// Nodes that don't override this give their JSON text here, while SimpleJSON's base Value
        /// is an empty string.
        /// </summary>
        public virtual string Value { get { return ToString(); } }
        public virtual int Count { get { return 0; } }
        public virtual JSONNode this[string key] { get { return null; } set { } }
        public virtual JSONNode this[int index] { get { return null; } set { } }
        public JSONObject AsObject { get { return this as JSONObject; } }
        public JSONArray AsArray { get { return this as JSONArray; } }
        public virtual IEnumerator GetEnumerator() { yield break; }

        public static implicit operator string(JSONNode node) { return node == null ? null : node.Value; }
        public static implicit operator JSONNode(string value) { return value == null ? (JSONNode)new JSONNull() : new JSONString(value); }

        internal static string Quote(string s)
        {
            var sb = new StringBuilder("\"");
            foreach (char c in s)
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ') sb.AppendFormat("\\u{0:x4}", (int)c); else sb.Append(c);
                        break;
                }
            return sb.Append('"').ToString();
        }
    }

    public class JSONObject : JSONNode
    {
        private readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();
        public override JSONNodeType Tag { get { return JSONNodeType.Object; } }
        public override int Count { get { return items.Count; } }
        public override JSONNode this[string key]
        {
            // A missing key gives null here, while SimpleJSON gives a lazy creator node. A chained
            // lookup such as node["a"]["b"] therefore throws here but not in SimpleJSON.
            get { return items.FirstOrDefault(z => z.Key == key).Value; }
            set { Add(key, value); }
        }
        /// <summary>
        /// There is no setter, so assigning by position reaches the base setter and is ignored.
        /// SimpleJSON replaces the value at that position.
        /// </summary>
        public override JSONNode this[int index] { get { return index < 0 || index >= items.Count ? null : items[index].Value; } }
        public void Add(string key, JSONNode value)
        {
            // Replacing a key moves it to the end of the written order; SimpleJSON keeps the key
            // in its place.
            items.RemoveAll(z => z.Key == key);
            items.Add(new KeyValuePair<string, JSONNode>(key, value));
        }
        /// <summary>
        /// Yields only the values, while SimpleJSON's object yields key-value pairs.
        /// </summary>
        public override IEnumerator GetEnumerator() { return items.Select(z => z.Value).GetEnumerator(); }
        public override string ToString() { return "{" + string.Join(",", items.Select(z => Quote(z.Key) + ":" + z.Value.ToString())) + "}"; }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> items = new List<JSONNode>();
        public override JSONNodeType Tag { get { return JSONNodeType.Array; } }
        public override int Count { get { return items.Count; } }
        public override JSONNode this[int index]
        {
            // An index out of range gives null here, not SimpleJSON's lazy creator node.
            get { return index < 0 || index >= items.Count ? null : items[index]; }
            set { if (index < 0 || index >= items.Count) items.Add(value); else items[index] = value; }
        }
        public void Add(JSONNode value) { items.Add(value); }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public override string ToString() { return "[" + string.Join(",", items.Select(z => z.ToString())) + "]"; }
    }

    public class JSONString : JSONNode
    {
        private readonly string value;
        public JSONString(string value) { this.value = value; }
        public override JSONNodeType Tag { get { return JSONNodeType.String; } }
        public override string Value { get { return value; } }
        public override string ToString() { return Quote(value); }
    }

    public class JSONNumber : JSONNode
    {
        private readonly double value;
        public JSONNumber(double value) { this.value = value; }
        public override JSONNodeType Tag { get { return JSONNodeType.Number; } }
        public override string ToString() { return value.ToString("R", CultureInfo.InvariantCulture); }
    }

    public class JSONBool : JSONNode
    {
        private readonly bool value;
        public JSONBool(bool value) { this.value = value; }
        public override JSONNodeType Tag { get { return JSONNodeType.Boolean; } }
        public override string ToString() { return value ? "true" : "false"; }
    }

    public class JSONNull : JSONNode
    {
        public override JSONNodeType Tag { get { return JSONNodeType.NullValue; } }
        public override string Value { get { return null; } }
        public override string ToString() { return "null"; }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            int i = 0;
            var node = ParseValue(text, ref i);
            SkipSpace(text, ref i);
            if (i < text.Length) throw new FormatException("Unexpected '" + text[i] + "' at " + i);
            return node;
        }

        private static void SkipSpace(string s, ref int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
        }

        private static void Expect(string s, ref int i, char c)
        {
            SkipSpace(s, ref i);
            if (i >= s.Length || s[i] != c) throw new FormatException("Expected '" + c + "' at " + i);
            i++;
        }

        private static JSONNode ParseValue(string s, ref int i)
        {
            SkipSpace(s, ref i);
            if (i >= s.Length) throw new FormatException("Unexpected end of JSON");
            switch (s[i])
            {
                case '{':
                    var obj = new JSONObject();
                    i++;
                    SkipSpace(s, ref i);
                    if (i < s.Length && s[i] == '}') { i++; return obj; }
                    do
                    {
                        SkipSpace(s, ref i);
                        string key = ParseString(s, ref i);
                        Expect(s, ref i, ':');
                        obj.Add(key, ParseValue(s, ref i));
                        SkipSpace(s, ref i);
                    } while (i < s.Length && s[i] == ',' && ++i > 0);
                    Expect(s, ref i, '}');
                    return obj;
                case '[':
                    var array = new JSONArray();
                    i++;
                    SkipSpace(s, ref i);
                    if (i < s.Length && s[i] == ']') { i++; return array; }
                    do
                    {
                        array.Add(ParseValue(s, ref i));
                        SkipSpace(s, ref i);
                    } while (i < s.Length && s[i] == ',' && ++i > 0);
                    Expect(s, ref i, ']');
                    return array;
                case '"':
                    return new JSONString(ParseString(s, ref i));
                default:
                    int start = i;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '-' || s[i] == '+' || s[i] == '.')) i++;
                    string word = s.Substring(start, i - start);
                    // Matching is case-sensitive and an unknown bare word throws. SimpleJSON
                    // accepts true, false and null in any case and keeps other bare words as
                    // strings.
                    if (word == "true") return new JSONBool(true);
                    if (word == "false") return new JSONBool(false);
                    if (word == "null") return new JSONNull();
                    double number;
                    if (double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return new JSONNumber(number);
                    throw new FormatException("Unexpected '" + word + "' at " + start);
            }
        }

        private static string ParseString(string s, ref int i)
        {
            Expect(s, ref i, '"');
            var sb = new StringBuilder();
            while (i < s.Length && s[i] != '"')
            {
                char c = s[i++];
                if (c != '\\') { sb.Append(c); continue; }
                char e = s[i++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u': sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber)); i += 4; break;
                    default: sb.Append(e); break;
                }
            }
            Expect(s, ref i, '"');
            return sb.ToString();
        }
    }
}
