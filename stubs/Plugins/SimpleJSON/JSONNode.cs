// Stand-in for SimpleJSON's JSONNode: a JSON value whose text is parsed by System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        private static readonly JsonSerializerOptions TextOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private readonly JsonNode node;

        private JSONNode(JsonNode node)
        {
            this.node = node;
        }

        // Malformed text throws System.Text.Json's JsonException (JsonTest catches nothing, as with
        // SimpleJSON's own parser, which throws too). The text "null" gives null.
        public static JSONNode Parse(string aJSON)
        {
            return Wrap(JsonNode.Parse(aJSON));
        }

        // A missing key, a JSON null or a node that is not an object gives null, which the string
        // conversion turns into a null string (JsonTest reads a key that may be absent).
        public JSONNode this[string aKey]
        {
            get
            {
                JsonObject obj = node as JsonObject;
                JsonNode child;
                if (obj == null || !obj.TryGetPropertyValue(aKey, out child))
                    return null;
                return Wrap(child);
            }
        }

        // A string's own text, a number's or a boolean's JSON text; "" for objects and arrays.
        public string Value
        {
            get
            {
                JsonValue value = node as JsonValue;
                if (value == null)
                    return "";
                if (value.GetValueKind() == JsonValueKind.String)
                    return value.GetValue<string>();
                return value.ToJsonString();
            }
        }

        public override string ToString()
        {
            return node.ToJsonString(TextOptions);
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }

        private static JSONNode Wrap(JsonNode node)
        {
            return node == null ? null : new JSONNode(node);
        }
    }
}
