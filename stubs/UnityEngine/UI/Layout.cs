// Stand-in of the Unity engine: layout groups, RectOffset, LayoutElement and mesh effects (settings kept, no layout pass).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	[Serializable]
	public class RectOffset
	{
		public int left;
	}
}

namespace UnityEngine.UI
{
	public abstract class LayoutGroup : UIBehaviour
	{
		[SerializeField] protected RectOffset m_Padding = new RectOffset();
		public RectOffset padding { get { return m_Padding ?? (m_Padding = new RectOffset()); } set { m_Padding = value; } }
	}

	public class VerticalLayoutGroup : LayoutGroup { }

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing;
		[SerializeField] private int m_ConstraintCount = 2;
		public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Math.Max(1, value); } }
	}

	public class LayoutElement : UIBehaviour
	{
		[SerializeField] private bool m_IgnoreLayout;
		public virtual bool ignoreLayout { get { return m_IgnoreLayout; } set { m_IgnoreLayout = value; } }
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}

	/// <summary>The vertices of a graphic's mesh; a blank graphic has none.</summary>
	public class VertexHelper
	{
		/// <summary>
		/// Nothing adds vertices in this stub, so every helper stays empty; Unity fills it with the
		/// graphic's mesh before ModifyMesh runs.
		/// </summary>
		private readonly List<UIVertex> m_Vertices = new List<UIVertex>();
		public int currentVertCount { get { return m_Vertices.Count; } }
		public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_Vertices[i]; }
		public void SetUIVertex(UIVertex vertex, int i) { m_Vertices[i] = vertex; }
		public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(m_Vertices); }
	}
}

namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
}
