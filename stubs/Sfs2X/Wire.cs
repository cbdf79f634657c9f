// Replacement of the Sfs2X client API: the line protocol's typed values, each a pair [type, value].
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sfs2X.Entities.Data;

namespace Sfs2X
{
	// Types: N null, B bool, Y byte, S short, I int, L long, F float, D double, U string,
	// BA YA SA IA LA FA DA UA their arrays, O object {key: pair}, A array [pair, ...].
	internal static class Wire
	{
		static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

		public static JObject Parse(string line) { return JsonConvert.DeserializeObject<JObject>(line, Settings); }

		static JArray Pair(string type, object value) { return new JArray(type, value); }

		public static JObject EncodeObject(ISFSObject obj)
		{
			var o = new JObject();
			if (obj is SFSObject s)
				foreach (var kv in s.Items)
					o[kv.Key] = Encode(kv.Value);
			return o;
		}

		static JToken Encode(object v)
		{
			switch (v)
			{
				case null: return new JArray("N");
				case bool b: return Pair("B", b);
				case byte y: return Pair("Y", y);
				case short s: return Pair("S", s);
				case int i: return Pair("I", i);
				case long l: return Pair("L", l);
				case float f: return Pair("F", f);
				case double d: return Pair("D", d);
				case string u: return Pair("U", u);
				case bool[] ba: return Pair("BA", new JArray(ba));
				case byte[] ya: return Pair("YA", new JArray(ya.Select(x => (int)x)));
				case short[] sa: return Pair("SA", new JArray(sa));
				case int[] ia: return Pair("IA", new JArray(ia));
				case long[] la: return Pair("LA", new JArray(la));
				case float[] fa: return Pair("FA", new JArray(fa));
				case double[] da: return Pair("DA", new JArray(da));
				case string[] ua: return Pair("UA", new JArray(ua));
				case SFSObject o: return Pair("O", EncodeObject(o));
				case SFSArray a: return Pair("A", new JArray(a.Items.Select(Encode)));
				default: throw new ArgumentException("Sfs2X: cannot send a value of type " + v.GetType());
			}
		}

		public static SFSObject DecodeObject(JToken t)
		{
			var o = new SFSObject();
			if (t is JObject jo)
				foreach (var p in jo.Properties())
					o.Put(p.Name, Decode(p.Value));
			return o;
		}

		static object Decode(JToken pair)
		{
			JToken v = pair.Count() > 1 ? pair[1] : null;
			switch ((string)pair[0])
			{
				case "N": return null;
				case "B": return v.ToObject<bool>();
				case "Y": return v.ToObject<byte>();
				case "S": return v.ToObject<short>();
				case "I": return v.ToObject<int>();
				case "L": return v.ToObject<long>();
				case "F": return v.ToObject<float>();
				case "D": return v.ToObject<double>();
				case "U": return v.ToObject<string>();
				case "BA": return v.ToObject<bool[]>();
				case "YA": return v.ToObject<byte[]>();
				case "SA": return v.ToObject<short[]>();
				case "IA": return v.ToObject<int[]>();
				case "LA": return v.ToObject<long[]>();
				case "FA": return v.ToObject<float[]>();
				case "DA": return v.ToObject<double[]>();
				case "UA": return v.ToObject<string[]>();
				case "O": return DecodeObject(v);
				case "A":
					var a = new SFSArray();
					foreach (JToken item in v)
						a.Add(Decode(item));
					return a;
				default: throw new FormatException("Sfs2X: unknown value type " + pair[0]);
			}
		}
	}
}
