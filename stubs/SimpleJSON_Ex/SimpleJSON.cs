// Stand-in for the SimpleJSON_Ex library: a JSON tree (objects, arrays, values) that parses and writes JSON text.
// A missing key or index reads as a node equal to null; assigning through it creates it (and its missing parents).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SimpleJSON_Ex
{
    public class JSONNode
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public virtual JSONNode this[int aIndex] { get => null; set { } }
        public virtual JSONNode this[string aKey] { get => null; set { } }
        public virtual string Value { get => ""; set { } }
        public virtual int Count => 0;
        public virtual IEnumerable<string> Keys => Enumerable.Empty<string>();
        public virtual void Add(JSONNode aItem) { }
        public virtual JSONNode Remove(string aKey) => null;
        internal virtual void SetRaw(string raw, JSONData.Kind kind) { }
        internal virtual bool IsNull => false;

        public virtual int AsInt
        {
            get => int.TryParse(Value, NumberStyles.Integer, Inv, out int i) ? i : (int)AsDouble;
            set => SetRaw(value.ToString(Inv), JSONData.Kind.Number);
        }
        public virtual float AsFloat
        {
            get => float.TryParse(Value, NumberStyles.Float, Inv, out float f) ? f : 0f;
            set => SetRaw(value.ToString("R", Inv), JSONData.Kind.Number);
        }
        public virtual double AsDouble
        {
            get => double.TryParse(Value, NumberStyles.Float, Inv, out double d) ? d : 0d;
            set => SetRaw(value.ToString("R", Inv), JSONData.Kind.Number);
        }
        public virtual bool AsBool
        {
            get => bool.TryParse(Value, out bool b) ? b : !string.IsNullOrEmpty(Value);
            set => SetRaw(value ? "true" : "false", JSONData.Kind.Bool);
        }

        public static implicit operator JSONNode(string s) => s == null ? new JSONData(null, JSONData.Kind.Null) : new JSONData(s, JSONData.Kind.String);
        public static implicit operator string(JSONNode d) => d == null ? null : d.Value;
        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (b == null) return a.IsNull;
            return a is null && b is JSONNode n && n.IsNull;
        }
        public static bool operator !=(JSONNode a, object b) => !(a == b);
        public override bool Equals(object obj) => this == obj;
        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() { var sb = new StringBuilder(); Write(sb); return sb.ToString(); }
        internal virtual void Write(StringBuilder sb) { }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        // Returns null for empty text; throws FormatException on malformed JSON.
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON)) return null;
            int i = 0;
            JSONNode n = ParseValue(aJSON, ref i);
            SkipWs(aJSON, ref i);
            if (i < aJSON.Length) throw new FormatException("JSON: unexpected text at " + i);
            return n;
        }

        static void SkipWs(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

        static JSONNode ParseValue(string s, ref int i)
        {
            SkipWs(s, ref i);
            if (i >= s.Length) throw new FormatException("JSON: unexpected end");
            char c = s[i];
            if (c == '{')
            {
                var o = new JSONClass(); i++; SkipWs(s, ref i);
                if (i < s.Length && s[i] == '}') { i++; return o; }
                while (true)
                {
                    SkipWs(s, ref i);
                    if (i >= s.Length || s[i] != '"') throw new FormatException("JSON: key expected at " + i);
                    string key = ParseString(s, ref i);
                    SkipWs(s, ref i);
                    if (i >= s.Length || s[i] != ':') throw new FormatException("JSON: ':' expected at " + i);
                    i++;
                    o[key] = ParseValue(s, ref i);
                    SkipWs(s, ref i);
                    if (i < s.Length && s[i] == ',') { i++; continue; }
                    if (i < s.Length && s[i] == '}') { i++; return o; }
                    throw new FormatException("JSON: ',' or '}' expected at " + i);
                }
            }
            if (c == '[')
            {
                var a = new JSONArray(); i++; SkipWs(s, ref i);
                if (i < s.Length && s[i] == ']') { i++; return a; }
                while (true)
                {
                    a.Add(ParseValue(s, ref i));
                    SkipWs(s, ref i);
                    if (i < s.Length && s[i] == ',') { i++; continue; }
                    if (i < s.Length && s[i] == ']') { i++; return a; }
                    throw new FormatException("JSON: ',' or ']' expected at " + i);
                }
            }
            if (c == '"') return new JSONData(ParseString(s, ref i), JSONData.Kind.String);
            int start = i;
            while (i < s.Length && ",}] \t\r\n".IndexOf(s[i]) < 0) i++;
            string tok = s.Substring(start, i - start);
            if (tok == "null") return new JSONData(null, JSONData.Kind.Null);
            if (tok == "true" || tok == "false") return new JSONData(tok, JSONData.Kind.Bool);
            if (double.TryParse(tok, NumberStyles.Float, Inv, out _)) return new JSONData(tok, JSONData.Kind.Number);
            throw new FormatException("JSON: bad token '" + tok + "' at " + start);
        }

        static string ParseString(string s, ref int i)
        {
            var sb = new StringBuilder();
            i++;
            while (i < s.Length)
            {
                char c = s[i++];
                if (c == '"') return sb.ToString();
                if (c != '\\') { sb.Append(c); continue; }
                if (i >= s.Length) break;
                char e = s[i++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (i + 4 > s.Length) throw new FormatException("JSON: bad \\u escape");
                        sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber)); i += 4; break;
                    default: sb.Append(e); break;
                }
            }
            throw new FormatException("JSON: unterminated string");
        }
    }

    // A value: string, number or bool (kept as its text), or the null literal.
    public class JSONData : JSONNode
    {
        internal enum Kind { String, Number, Bool, Null }
        string data;
        Kind kind;
        internal JSONData(string data, Kind kind) { this.data = data; this.kind = kind; }
        public override string Value { get => data ?? ""; set { data = value; kind = value == null ? Kind.Null : Kind.String; } }
        internal override void SetRaw(string raw, Kind k) { data = raw; kind = k; }
        internal override bool IsNull => kind == Kind.Null;
        internal override void Write(StringBuilder sb)
        {
            if (kind == Kind.String) WriteString(sb, data);
            else sb.Append(kind == Kind.Null ? "null" : data);
        }
    }

    /// <summary>
    /// JSONClass does not override Add(JSONNode), so adding an item to an object does nothing in
    /// this stub, while SimpleJSON stores it in the object.
    /// </summary>
    public class JSONClass : JSONNode
    {
        readonly OrderedDictionary<string, JSONNode> dict = new OrderedDictionary<string, JSONNode>();
        public override JSONNode this[string aKey]
        {
            get => dict.TryGetValue(aKey, out var n) ? n : new JSONLazyCreator(this, aKey);
            set => dict[aKey] = value ?? new JSONData(null, JSONData.Kind.Null);
        }
        public override JSONNode this[int aIndex]
        {
            // An index past the end reads as a lazy node equal to null, where SimpleJSON returns
            // null itself. Assigning through that node calls Add on this object, so the value is
            // lost.
            get => aIndex >= 0 && aIndex < dict.Count ? dict.GetAt(aIndex).Value : new JSONLazyCreator(this, null);
            set { if (aIndex >= 0 && aIndex < dict.Count && value != null) dict.SetAt(aIndex, value); }
        }
        public override int Count => dict.Count;
        public override IEnumerable<string> Keys => dict.Keys;
        public override JSONNode Remove(string aKey) => dict.Remove(aKey, out var n) ? n : null;
        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (var kv in dict)
            {
                if (!first) sb.Append(',');
                first = false;
                WriteString(sb, kv.Key);
                sb.Append(':');
                kv.Value.Write(sb);
            }
            sb.Append('}');
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> list = new List<JSONNode>();
        public override JSONNode this[int aIndex]
        {
            get => aIndex >= 0 && aIndex < list.Count ? list[aIndex] : new JSONLazyCreator(this, null);
            set { if (aIndex >= 0 && aIndex < list.Count) list[aIndex] = value ?? new JSONData(null, JSONData.Kind.Null); else Add(value); }
        }
        public override JSONNode this[string aKey] { get => new JSONLazyCreator(this, null); set => Add(value); }
        public override int Count => list.Count;
        public override void Add(JSONNode aItem) => list.Add(aItem ?? new JSONData(null, JSONData.Kind.Null));
        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 0) sb.Append(',');
                list[i].Write(sb);
            }
            sb.Append(']');
        }
    }

    // What a missing key or index reads as: equal to null until something is assigned through it,
    // which creates the node in its parent (an object for a key, an array for an index, a value for As*/Value).
    public class JSONLazyCreator : JSONNode
    {
        readonly JSONNode parent;
        readonly string key;
        JSONNode made;
        internal JSONLazyCreator(JSONNode parent, string key) { this.parent = parent; this.key = key; }
        JSONNode Make(JSONNode n)
        {
            if (made != null) return made;
            made = n;
            if (key == null) parent.Add(n); else parent[key] = n;
            return made;
        }
        public override JSONNode this[string aKey]
        {
            get => made != null ? made[aKey] : new JSONLazyCreator(this, aKey);
            set => Make(new JSONClass())[aKey] = value;
        }
        public override JSONNode this[int aIndex]
        {
            get => made != null ? made[aIndex] : new JSONLazyCreator(this, null);
            set => Make(new JSONArray())[aIndex] = value;
        }
        public override string Value { get => made?.Value ?? ""; set => Make(new JSONData(null, JSONData.Kind.Null)).Value = value; }
        public override int Count => made?.Count ?? 0;
        public override IEnumerable<string> Keys => made?.Keys ?? Enumerable.Empty<string>();
        public override void Add(JSONNode aItem) => Make(new JSONArray()).Add(aItem);
        public override JSONNode Remove(string aKey) => made?.Remove(aKey);
        internal override void SetRaw(string raw, JSONData.Kind kind) => Make(new JSONData(null, JSONData.Kind.Null)).SetRaw(raw, kind);
        internal override bool IsNull => made == null || made.IsNull;
        public override string ToString() => made?.ToString() ?? "";
        internal override void Write(StringBuilder sb) { if (made != null) made.Write(sb); else sb.Append("null"); }
    }
}
