// A stand-in for SimpleJSON (not on NuGet): DataLoader's calls, on System.Text.Json.
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(JsonNode.Parse(aJSON));
        }
    }

    public class JSONNode
    {
        JsonNode node;

        internal JSONNode(JsonNode node)
        {
            this.node = node;
        }

        /* an object's value at that position */
        public JSONNode this[int aIndex]
        {
            get { return new JSONNode(node is JsonObject obj ? obj.ElementAtOrDefault(aIndex).Value : (node as JsonArray)?.ElementAtOrDefault(aIndex)); }
        }

        public JSONNode this[string aKey]
        {
            get { return new JSONNode((node as JsonObject)?[aKey]); }
        }

        /* missing: null; a number: its text */
        public static implicit operator string(JSONNode d)
        {
            return d.node is JsonValue value && value.TryGetValue(out string text) ? text : d.node?.ToJsonString();
        }

        /* a number, or text holding one; else 0 */
        public static implicit operator double(JSONNode d)
        {
            return double.TryParse((string)d, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number : 0;
        }

        public static implicit operator int(JSONNode d)
        {
            return (int)(double)d;
        }
    }
}
