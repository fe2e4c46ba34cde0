// Stand-in for the MyJson library (outside code, not to be had here): the JSON tree the game's
// tables and save go through; System.Text.Json parses, the nodes write themselves back. Called members only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace MyJson
{
    public interface IJsonNode
    {
        bool IsNull();
        void Write(StringBuilder sb);
    }

    public class JsonNode_Object : Dictionary<string, IJsonNode>, IJsonNode
    {
        public bool IsNull() { return false; }
        public void Write(StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (var kv in this)
            {
                if (!first) sb.Append(',');
                first = false;
                JsonNode_ValueString.WriteText(sb, kv.Key);
                sb.Append(':');
                kv.Value.Write(sb);
            }
            sb.Append('}');
        }
        public override string ToString() { var sb = new StringBuilder(); Write(sb); return sb.ToString(); }
    }

    public class JsonNode_Array : List<IJsonNode>, IJsonNode
    {
        public bool IsNull() { return false; }
        public void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < Count; i++)
            {
                if (i > 0) sb.Append(',');
                this[i].Write(sb);
            }
            sb.Append(']');
        }
        public override string ToString() { var sb = new StringBuilder(); Write(sb); return sb.ToString(); }
    }

    /// <summary>A number, a boolean, or null (after SetNull).</summary>
    public class JsonNode_ValueNumber : IJsonNode
    {
        private double value;
        private bool isBool;
        private bool isNull;
        public JsonNode_ValueNumber() { }
        public JsonNode_ValueNumber(double value) { this.value = value; }
        public JsonNode_ValueNumber(bool value) { this.value = value ? 1 : 0; isBool = true; }
        public void SetNull() { isNull = true; }
        public bool IsNull() { return isNull; }
        public void Write(StringBuilder sb)
        {
            sb.Append(isNull ? "null" : isBool ? (value != 0 ? "true" : "false") : value.ToString("R", CultureInfo.InvariantCulture));
        }
        public override string ToString() { var sb = new StringBuilder(); Write(sb); return sb.ToString(); }
        public static explicit operator int(JsonNode_ValueNumber n) { return (int)n.value; }
        public static explicit operator long(JsonNode_ValueNumber n) { return (long)n.value; }
        public static explicit operator float(JsonNode_ValueNumber n) { return (float)n.value; }
        public static explicit operator double(JsonNode_ValueNumber n) { return n.value; }
        public static explicit operator bool(JsonNode_ValueNumber n) { return n.value != 0; }
    }

    public class JsonNode_ValueString : IJsonNode
    {
        private readonly string value;
        public JsonNode_ValueString(string value) { this.value = value; }
        public bool IsNull() { return value == null; }
        public void Write(StringBuilder sb) { WriteText(sb, value); }
        public override string ToString() { return value; }
        public static explicit operator string(JsonNode_ValueString s) { return s.value; }

        internal static void WriteText(StringBuilder sb, string text)
        {
            sb.Append(text == null ? "null" : JsonSerializer.Serialize(text));
        }
    }

    public static class MyJson
    {
        /// <summary>Parses JSON text into the node tree (System.Text.Json reads it); throws on bad input.</summary>
        public static IJsonNode Parse(string json)
        {
            using (var doc = JsonDocument.Parse(json))
            {
                return Convert(doc.RootElement);
            }
        }

        private static IJsonNode Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JsonNode_Object();
                    foreach (var p in e.EnumerateObject()) obj[p.Name] = Convert(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    var arr = new JsonNode_Array();
                    foreach (var v in e.EnumerateArray()) arr.Add(Convert(v));
                    return arr;
                case JsonValueKind.String: return new JsonNode_ValueString(e.GetString());
                case JsonValueKind.Number: return new JsonNode_ValueNumber(e.GetDouble());
                case JsonValueKind.True: return new JsonNode_ValueNumber(true);
                case JsonValueKind.False: return new JsonNode_ValueNumber(false);
                default:
                    var n = new JsonNode_ValueNumber();
                    n.SetNull();
                    return n;
            }
        }
    }
}
