// Stand-in of the Unity engine: blank renderers (Renderer, SpriteRenderer) and RectTransformUtility.
namespace UnityEngine
{
	/// <summary>Draws nothing; keeps its materials (material hands out the object's own copy, as in Unity).</summary>
	public class Renderer : Component
	{
		private bool m_Enabled = true;
		private Material[] m_Shared = new Material[0];
		[System.NonSerialized] private bool m_Instanced;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public Material sharedMaterial
		{
			get { return m_Shared.Length > 0 ? m_Shared[0] : null; }
			set { if (m_Shared.Length == 0) m_Shared = new Material[1]; m_Shared[0] = value; m_Instanced = false; }
		}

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

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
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
	}
}
