// Stand-in of the Unity engine: blank renderers (Renderer, SpriteRenderer, MeshRenderer, LineRenderer), ParticleSystem and RectTransformUtility.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Draws nothing; keeps its materials (material hands out the object's own copy, as in Unity).</summary>
	public class Renderer : Component
	{
		private bool m_Enabled = true;
		private Material[] m_Shared = new Material[0];
		[System.NonSerialized] private bool m_Instanced;
		public int sortingOrder;
		public int sortingLayerID;
		public string sortingLayerName = "Default";
		public bool receiveShadows = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		public Material sharedMaterial
		{
			get { return m_Shared.Length > 0 ? m_Shared[0] : null; }
			set { if (m_Shared.Length == 0) m_Shared = new Material[1]; m_Shared[0] = value; m_Instanced = false; }
		}

		public Material[] sharedMaterials { get { return (Material[])m_Shared.Clone(); } set { m_Shared = value ?? new Material[0]; m_Instanced = false; } }

		public Material material
		{
			get { Instance(); return m_Shared[0]; }
			set { sharedMaterial = value; m_Instanced = true; }
		}

		public Material[] materials
		{
			get { Instance(); return (Material[])m_Shared.Clone(); }
			set { m_Shared = value ?? new Material[0]; m_Instanced = true; }
		}

		private void Instance()
		{
			if (m_Shared.Length == 0) m_Shared = new Material[] { new Material((Shader)null) { name = "Default-Material" } };
			if (m_Instanced) return;
			for (int i = 0; i < m_Shared.Length; i++)
				if (m_Shared[i] != null) m_Shared[i] = new Material(m_Shared[i]) { name = m_Shared[i].name + " (Instance)" };
			m_Instanced = true;
		}
	}

	public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		public SpriteDrawMode drawMode;
		public Vector2 size = Vector2.one;
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		private Vector3[] m_Positions = new Vector3[0];
		public float startWidth = 1f, endWidth = 1f;
		public Color startColor = Color.white, endColor = Color.white;
		public bool useWorldSpace = true;
		public bool loop;
		public int positionCount { get { return m_Positions.Length; } set { System.Array.Resize(ref m_Positions, value); } }
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		public Vector3 GetPosition(int index) { return m_Positions[index]; }
		public void SetPositions(Vector3[] positions) { m_Positions = (Vector3[])positions.Clone(); }
		public int GetPositions(Vector3[] positions) { System.Array.Copy(m_Positions, positions, System.Math.Min(positions.Length, m_Positions.Length)); return m_Positions.Length; }
	}

	/// <summary>Emits nothing; keeps the playing state.</summary>
	public class ParticleSystem : Component
	{
		[System.NonSerialized] private bool m_Playing;
		[System.NonSerialized] private bool m_Paused;
		public bool isPlaying { get { return m_Playing && !m_Paused; } }
		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { return !m_Playing; } }
		public bool isEmitting { get { return isPlaying; } }
		public int particleCount { get { return 0; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { m_Playing = true; m_Paused = false; if (withChildren) ForChildren(p => p.Play(false)); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { m_Playing = false; m_Paused = false; if (withChildren) ForChildren(p => p.Stop(false)); }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { m_Paused = true; if (withChildren) ForChildren(p => p.Pause(false)); }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public bool IsAlive() { return m_Playing; }
		public bool IsAlive(bool withChildren) { return m_Playing; }

		private void ForChildren(System.Action<ParticleSystem> act)
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
				if (p != this) act(p);
		}
	}

	public static class RectTransformUtility
	{
		/// <summary>Screen point to the rect's local plane: through the camera when there is one, else directly (overlay canvas).</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 world = screenPoint;
			if (cam != null) world = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, Mathf.Abs(cam.transform.position.z - rect.position.z)));
			Vector3 local = rect.InverseTransformPoint(world);
			localPoint = new Vector2(local.x, local.y);
			return true;
		}

		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = cam != null ? cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, Mathf.Abs(cam.transform.position.z - rect.position.z))) : (Vector3)screenPoint;
			return true;
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
		{
			return RectangleContainsScreenPoint(rect, screenPoint, null);
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector2 p;
			ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out p);
			return rect.rect.Contains(p);
		}

		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam != null ? (Vector2)cam.WorldToScreenPoint(worldPoint) : new Vector2(worldPoint.x, worldPoint.y);
		}
	}
}
