// Stand-in of the Unity engine: blank art assets (Texture, Texture2D, RenderTexture, Sprite, Material, Shader, AnimationCurve, TextMesh).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	/// <summary>Keeps its pixels (blank white unless set), so copying regions works.</summary>
	public class Texture2D : Texture
	{
		private Color[] m_Pixels;
		private static Texture2D s_White;

		public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }

		public static Texture2D whiteTexture { get { return s_White ?? (s_White = Filled(Color.white, "UnityWhite")); } }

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

		/// <summary>
		/// Out-of-range coordinates are clamped to the nearest edge pixel here whatever the wrap
		/// mode, while Unity clamps or repeats them according to the texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) Pixels[y * width + x] = color; }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					r[j * blockWidth + i] = GetPixel(x + i, y + j);
			return r;
		}

		public void SetPixels(Color[] colors) { SetPixels(0, 0, width, height, colors); }

		/// <summary>
		/// A colors array shorter than the block leaves the remaining pixels unchanged here, where
		/// Unity reports an error for an array that is too small.
		/// </summary>
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					if (j * blockWidth + i < colors.Length) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}

		public void Apply() { }
	}

	public class RenderTexture : Texture { }

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }

		/// <summary>
		/// The pivot and pixelsPerUnit arguments are dropped here, while a Unity sprite keeps both.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite
			{
				texture = texture, rect = rect, name = texture != null ? texture.name : ""
			};
		}
	}

	public class Shader : Object { }

	/// <summary>Keeps main texture and named properties.</summary>
	public class Material : Object
	{
		private readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; name = ""; }
		public Material(Material source) : this(source.shader)
		{
			name = source.name;
			foreach (KeyValuePair<string, object> p in source.props) props[p.Key] = p.Value;
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		private T Get<T>(string key, T fallback) { return props.TryGetValue(key, out object v) && v is T t ? t : fallback; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetTexture(string name, Texture value) { props[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { props[name + "_Offset"] = value; }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
	}

	/// <summary>Hermite curve through its keys, clamped outside them; an empty curve gives 0.</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys = new Keyframe[0];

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

	public class TextMesh : Component
	{
		public string text = "";
	}
}
