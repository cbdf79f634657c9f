// Replacement of the Sfs2X client API: SFSObject / SFSArray, typed values kept as their .NET types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Sfs2X.Entities.Data
{
	public interface ISFSObject
	{
		bool ContainsKey(string key);
		string[] GetKeys();
		int Size();
		string GetDump();
		object GetClass(string key);

		bool GetBool(string key);
		int GetInt(string key);
		double GetDouble(string key);
		string GetUtfString(string key);
		int[] GetIntArray(string key);
		double[] GetDoubleArray(string key);
		string[] GetUtfStringArray(string key);
		ISFSObject GetSFSObject(string key);
		ISFSArray GetSFSArray(string key);

		void PutBool(string key, bool val);
		void PutInt(string key, int val);
		void PutDouble(string key, double val);
		void PutUtfString(string key, string val);
		void PutSFSArray(string key, ISFSArray val);
	}

	public interface ISFSArray
	{
		int Size();
		int Count { get; }
		void RemoveElementAt(int index);

		ISFSObject GetSFSObject(int index);

		void AddSFSObject(ISFSObject val);
	}

	// Conversions shared by both containers: a numeric getter takes any stored number, a string getter any scalar.
	internal static class Conv
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public static bool Bool(object v) { return v != null && Convert.ToBoolean(v, Inv); }
		public static int Int(object v) { return v == null ? 0 : Convert.ToInt32(v, Inv); }
		public static double Double(object v) { return v == null ? 0.0 : Convert.ToDouble(v, Inv); }
		public static string Str(object v) { return v == null || v is string ? (string)v : Convert.ToString(v, Inv); }

		public static T[] Array<T>(object v, Func<object, T> each)
		{
			if (v == null || v is T[])
				return (T[])v;
			if (v is SFSArray a)
				return a.Items.Select(each).ToArray();
			return ((IEnumerable)v).Cast<object>().Select(each).ToArray();
		}

		public static string Type(object v)
		{
			switch (v)
			{
				case null: return "null";
				case bool _: return "bool";
				case byte _: return "byte";
				case short _: return "short";
				case int _: return "int";
				case long _: return "long";
				case float _: return "float";
				case double _: return "double";
				case string _: return "utf_string";
				case SFSObject _: return "sfs_object";
				case SFSArray _: return "sfs_array";
				case bool[] _: return "bool_array";
				case byte[] _: return "byte_array";
				case short[] _: return "short_array";
				case int[] _: return "int_array";
				case long[] _: return "long_array";
				case float[] _: return "float_array";
				case double[] _: return "double_array";
				default: return "utf_string_array";
			}
		}

		public static void Dump(StringBuilder sb, object v, int depth)
		{
			string pad = new string('\t', depth);
			if (v is SFSObject o)
			{
				sb.Append("{\n");
				foreach (var kv in o.Items)
				{
					sb.Append(pad).Append("\t(").Append(Type(kv.Value)).Append(") ").Append(kv.Key).Append(": ");
					Dump(sb, kv.Value, depth + 1);
					sb.Append('\n');
				}
				sb.Append(pad).Append('}');
			}
			else if (v is SFSArray a)
			{
				sb.Append("[\n");
				foreach (object item in a.Items)
				{
					sb.Append(pad).Append("\t(").Append(Type(item)).Append(") ");
					Dump(sb, item, depth + 1);
					sb.Append('\n');
				}
				sb.Append(pad).Append(']');
			}
			else if (v is Array arr)
				sb.Append('[').Append(string.Join(", ", arr.Cast<object>().Select(Str))).Append(']');
			else
				sb.Append(v == null ? "null" : Str(v));
		}
	}

	public class SFSObject : ISFSObject
	{
		internal readonly Dictionary<string, object> Items = new Dictionary<string, object>();


		object Get(string key) { object v; return Items.TryGetValue(key, out v) ? v : null; }

		public bool ContainsKey(string key) { return Items.ContainsKey(key); }
		public string[] GetKeys() { return Items.Keys.ToArray(); }
		public int Size() { return Items.Count; }
		public object GetClass(string key) { return Get(key); }

		public string GetDump()
		{
			var sb = new StringBuilder();
			Conv.Dump(sb, this, 0);
			return sb.ToString();
		}

		public bool GetBool(string key) { return Conv.Bool(Get(key)); }
		/// <summary>
		/// A stored number of another type, or any scalar for GetUtfString, is converted here. The
		/// real SFSObject casts the stored value and throws when its type differs.
		/// </summary>
		public int GetInt(string key) { return Conv.Int(Get(key)); }
		public double GetDouble(string key) { return Conv.Double(Get(key)); }
		public string GetUtfString(string key) { return Conv.Str(Get(key)); }
		public int[] GetIntArray(string key) { return Conv.Array(Get(key), Conv.Int); }
		public double[] GetDoubleArray(string key) { return Conv.Array(Get(key), Conv.Double); }
		public string[] GetUtfStringArray(string key) { return Conv.Array(Get(key), Conv.Str); }
		public ISFSObject GetSFSObject(string key) { return Get(key) as ISFSObject; }
		public ISFSArray GetSFSArray(string key) { return Get(key) as ISFSArray; }

		internal void Put(string key, object val) { Items[key] = val; }
		public void PutBool(string key, bool val) { Put(key, val); }
		public void PutInt(string key, int val) { Put(key, val); }
		public void PutDouble(string key, double val) { Put(key, val); }
		public void PutUtfString(string key, string val) { Put(key, val); }
		public void PutSFSArray(string key, ISFSArray val) { Put(key, val); }

	}

	public class SFSArray : ISFSArray
	{
		internal readonly List<object> Items = new List<object>();


		public int Size() { return Items.Count; }
		public int Count { get { return Items.Count; } }
		public void RemoveElementAt(int index) { Items.RemoveAt(index); }

		public string GetDump()
		{
			var sb = new StringBuilder();
			Conv.Dump(sb, this, 0);
			return sb.ToString();
		}

		public ISFSObject GetSFSObject(int index) { return Items[index] as ISFSObject; }

		internal void Add(object val) { Items.Add(val); }
		public void AddSFSObject(ISFSObject val) { Add(val); }

	}
}
