// Stand-in for JohJSON's JSONNode as LevelSaveData uses it: an object whose indexer creates a child on use, text and
// integer values, ToString giving the JSON text, CreateFromString parsing it. Hands on to System.Text.Json.
using System.Text.Json.Nodes;

namespace JohJSON
{
	public class JSONNode
	{
		private JsonObject _object;
		private string _key;

		public JSONNode()
		{
			_object = new JsonObject();
		}

		private JSONNode(JsonObject pParent, string pKey)
		{
			_object = pParent;
			_key = pKey;
		}

		public JSONNode this[string pKey]
		{
			get { return new JSONNode(_object, pKey); }
		}

		public string asText
		{
			get { return _object[_key] == null ? null : _object[_key].GetValue<string>(); }
			set { _object[_key] = value; }
		}

		public int asInt
		{
			get { return _object[_key].GetValue<int>(); }
			set { _object[_key] = value; }
		}

		public override string ToString()
		{
			return _key == null ? _object.ToJsonString() : _object[_key].ToJsonString();
		}

		public static JSONNode CreateFromString(string pJson)
		{
			return new JSONNode { _object = JsonNode.Parse(pJson).AsObject() };
		}
	}
}
