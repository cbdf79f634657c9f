// Stand-in of the Unity engine: blank art assets (Texture, Texture2D, RenderTexture, Sprite, Material, Shader, Font, AnimationCurve, TextMesh).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
		public int anisoLevel = 1;
	}

	/// <summary>Keeps its pixels (blank white unless set), so copying regions works.</summary>
	public class Texture2D : Texture
	{
		private Color[] m_Pixels;
		private static Texture2D s_White, s_Black;
		public TextureFormat format = TextureFormat.RGBA32;

		public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { format = textureFormat; }

		public static Texture2D whiteTexture { get { return s_White ?? (s_White = Filled(Color.white, "UnityWhite")); } }
		public static Texture2D blackTexture { get { return s_Black ?? (s_Black = Filled(Color.black, "UnityBlack")); } }

		private static Texture2D Filled(Color c, string name)
		{
			Texture2D t = new Texture2D(4, 4) { name = name };
			Color[] p = new Color[16];
			for (int i = 0; i < p.Length; i++) p[i] = c;
			t.SetPixels(p);
			return t;
		}

		private Color[] Pixels
		{
			get
			{
				if (m_Pixels == null || m_Pixels.Length != width * height)
				{
					m_Pixels = new Color[width * height];
					for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Color.white;
				}
				return m_Pixels;
			}
		}

		public Color GetPixel(int x, int y) { return Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) Pixels[y * width + x] = color; }
		public Color[] GetPixels() { return (Color[])Pixels.Clone(); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					r[j * blockWidth + i] = GetPixel(x + i, y + j);
			return r;
		}

		public void SetPixels(Color[] colors) { SetPixels(0, 0, width, height, colors); }

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					if (j * blockWidth + i < colors.Length) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}

		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public bool Resize(int width, int height) { this.width = width; this.height = height; m_Pixels = null; return true; }
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public int depth;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
		public bool Create() { return true; }
		public void Release() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Vector4 border { get; private set; }
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }

		/// <summary>pivot is normalized (0.5, 0.5 = centre), as Unity takes it; the sprite keeps it in pixels.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite
			{
				texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit,
				pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), name = texture != null ? texture.name : ""
			};
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			Sprite s = Create(texture, rect, pivot, pixelsPerUnit);
			s.border = border;
			return s;
		}
	}

	public enum SpriteMeshType { FullRect = 0, Tight = 1 }

	public class Shader : Object
	{
		private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static int PropertyToID(string name)
		{
			if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
			return id;
		}
	}

	/// <summary>Keeps colour, main texture and named properties.</summary>
	public class Material : Object
	{
		private readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public int renderQueue = 2000;

		public Material(Shader shader) { this.shader = shader; name = ""; }
		public Material(Material source) : this(source.shader)
		{
			name = source.name;
			foreach (KeyValuePair<string, object> p in source.props) props[p.Key] = p.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return props.TryGetValue("_MainTex_ST", out object v) ? (Vector2)v : Vector2.one; } set { props["_MainTex_ST"] = value; } }

		private T Get<T>(string key, T fallback) { return props.TryGetValue(key, out object v) && v is T t ? t : fallback; }
		public bool HasProperty(string name) { return props.ContainsKey(name) || name == "_Color" || name == "_MainTex"; }
		public Color GetColor(string name) { return Get(name, Color.white); }
		public void SetColor(string name, Color value) { props[name] = value; }
		public float GetFloat(string name) { return Get(name, 0f); }
		public void SetFloat(string name, float value) { props[name] = value; }
		public int GetInt(string name) { return Get(name, 0); }
		public void SetInt(string name, int value) { props[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetTexture(string name, Texture value) { props[name] = value; }
		public Vector2 GetTextureOffset(string name) { return Get(name + "_Offset", Vector2.zero); }
		public void SetTextureOffset(string name, Vector2 value) { props[name + "_Offset"] = value; }
		public void SetVector(string name, Vector4 value) { props[name] = value; }
		public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
		public void EnableKeyword(string keyword) { props["#" + keyword] = true; }
		public void DisableKeyword(string keyword) { props.Remove("#" + keyword); }
	}

	public class Font : Object
	{
		public Material material;
		public int fontSize;
		public Font() { }
		public Font(string name) { this.name = name; }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	/// <summary>Hermite curve through its keys, clamped outside them; an empty curve gives 0.</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys = new Keyframe[0];
		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public int length { get { return keys.Length; } }
		public Keyframe this[int index] { get { return keys[index]; } }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float t = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
		{
			return new AnimationCurve(new Keyframe(timeStart, value), new Keyframe(timeEnd, value));
		}

		public int AddKey(float time, float value)
		{
			List<Keyframe> l = new List<Keyframe>(keys) { new Keyframe(time, value) };
			l.Sort((a, b) => a.time.CompareTo(b.time));
			keys = l.ToArray();
			return l.FindIndex(k => k.time == time);
		}

		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			if (time >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
			int i = 1;
			while (keys[i].time < time) i++;
			Keyframe a = keys[i - 1], b = keys[i];
			float dt = b.time - a.time;
			float t = (time - a.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * a.outTangent * dt
				+ (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * b.inTangent * dt;
		}
	}

	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public float characterSize = 1f;
		public Color color = Color.white;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}
}
