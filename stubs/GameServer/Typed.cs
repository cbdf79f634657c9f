// Stand-in of the SmartFox game server: the line protocol's typed values ([type, value] pairs) to and from plain JSON.
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	// Types as the client library writes them: N B Y S I L F D U, arrays BA YA SA IA LA FA DA UA, O object, A array.
	internal static class Typed
	{
		static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

		public static JToken Parse(string json) { return JsonConvert.DeserializeObject<JToken>(json, Settings); }

		public static JArray Int(int v) { return new JArray("I", v); }
		public static JArray Double(double v) { return new JArray("D", v); }
		public static JArray Bool(bool v) { return new JArray("B", v); }
		public static JArray Utf(string v) { return new JArray("U", v); }
		public static JArray Obj(JObject members) { return new JArray("O", members); }

		// Typed object {key: pair} -> plain JSON object.
		public static JObject ToPlain(JObject typed)
		{
			var o = new JObject();
			if (typed != null)
				foreach (var p in typed.Properties())
					o[p.Name] = ToPlain(p.Value);
			return o;
		}

		static JToken ToPlain(JToken pair)
		{
			string type = (string)pair[0];
			JToken v = pair.Count() > 1 ? pair[1] : JValue.CreateNull();
			if (type == "O")
				return ToPlain((JObject)v);
			if (type == "A")
				return new JArray(v.Select(ToPlain));
			return v;
		}

		// Plain JSON object -> typed object: whole numbers Int (Long if too big), others Double, strings UtfString,
		// bools Bool, arrays of one kind their array type, objects SFSObject, other arrays SFSArray.
		public static JObject FromPlain(JObject plain)
		{
			var o = new JObject();
			foreach (var p in plain.Properties())
				o[p.Name] = FromPlain(p.Value);
			return o;
		}

		static JToken FromPlain(JToken v)
		{
			switch (v.Type)
			{
				case JTokenType.Integer:
					long l = (long)v;
					return l >= int.MinValue && l <= int.MaxValue ? new JArray("I", v) : new JArray("L", v);
				case JTokenType.Float: return new JArray("D", v);
				case JTokenType.String: return new JArray("U", v);
				case JTokenType.Boolean: return new JArray("B", v);
				case JTokenType.Object: return new JArray("O", FromPlain((JObject)v));
				case JTokenType.Array:
					var items = (JArray)v;
					if (items.Count > 0)
					{
						if (items.All(x => x.Type == JTokenType.Integer))
							return new JArray("IA", items);
						if (items.All(x => x.Type == JTokenType.Integer || x.Type == JTokenType.Float))
							return new JArray("DA", new JArray(items.Select(x => (double)x)));
						if (items.All(x => x.Type == JTokenType.String))
							return new JArray("UA", items);
						if (items.All(x => x.Type == JTokenType.Boolean))
							return new JArray("BA", items);
					}
					return new JArray("A", new JArray(items.Select(FromPlain)));
				default: return new JArray("N");
			}
		}
	}
}
