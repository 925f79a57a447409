// Stand-in for the SimpleJSON script library: the members that the project calls, the parsing
// handed to System.Text.Json. A missing member gives a node that equals null and has Count 0.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        private readonly JsonElement? mElement;

        private JSONNode(JsonElement? pElement)
        {
            mElement = pElement?.ValueKind == JsonValueKind.Null ? null : pElement;
        }

        public static JSONNode Parse(string pJson)
        {
            return new JSONNode(JsonDocument.Parse(pJson).RootElement.Clone());
        }

        private JsonValueKind Kind { get { return mElement?.ValueKind ?? JsonValueKind.Undefined; } }

        public JSONNode this[string pKey]
        {
            get
            {
                JsonElement member;
                return new JSONNode(Kind == JsonValueKind.Object && pKey != null && mElement.Value.TryGetProperty(pKey, out member) ? member : null);
            }
        }

        public JSONNode this[int pIndex]
        {
            get { return new JSONNode(pIndex >= 0 && pIndex < Count && Kind == JsonValueKind.Array ? mElement.Value[pIndex] : null); }
        }

        public string Value
        {
            get
            {
                // A JSON true or false gives its raw text "true" or "false" here, unlike
                // SimpleJSON, whose boolean node gives "True" or "False"; a JSON null falls to ""
                // here, where SimpleJSON gives "null".
                switch (Kind)
                {
                    case JsonValueKind.String: return mElement.Value.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False: return mElement.Value.GetRawText();
                    default: return "";
                }
            }
        }

        public int Count
        {
            get { return Kind == JsonValueKind.Array ? mElement.Value.GetArrayLength() : Keys.Count(); }
        }

        public IEnumerable<string> Keys
        {
            get { return Kind == JsonValueKind.Object ? mElement.Value.EnumerateObject().Select(p => p.Name) : Enumerable.Empty<string>(); }
        }

        public float AsFloat
        {
            get
            {
                float value;
                float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                return value;
            }
        }

        public static implicit operator string(JSONNode pNode)
        {
            return pNode == null ? null : pNode.Value;
        }

        public static bool operator ==(JSONNode pNode, object pOther)
        {
            bool missing = ReferenceEquals(pNode, null) || pNode.mElement == null;
            return pOther == null ? missing : ReferenceEquals(pNode, pOther);
        }

        public static bool operator !=(JSONNode pNode, object pOther) { return !(pNode == pOther); }
        public override bool Equals(object pOther) { return this == pOther; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }
}
