// Stand-in of the Unity engine: layout groups, RectOffset, ContentSizeFitter, LayoutElement, LayoutRebuilder, masks and effects (settings kept, no layout pass).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	[Serializable]
	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
		public override string ToString() { return "RectOffset (l:" + left + " r:" + right + " t:" + top + " b:" + bottom + ")"; }
	}
}

namespace UnityEngine.UI
{
	public interface ILayoutElement { }
	public interface ILayoutController { }
	public interface ILayoutGroup : ILayoutController { }
	public interface ILayoutIgnorer { bool ignoreLayout { get; } }

	public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
	{
		[SerializeField] protected RectOffset m_Padding = new RectOffset();
		public TextAnchor childAlignment;
		public RectOffset padding { get { return m_Padding ?? (m_Padding = new RectOffset()); } set { m_Padding = value; } }
		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }
		public virtual void SetLayoutHorizontal() { }
		public virtual void SetLayoutVertical() { }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing;
		public bool childForceExpandWidth = true;
		public bool childForceExpandHeight = true;
		public bool childControlWidth = true;
		public bool childControlHeight = true;
		public bool childScaleWidth;
		public bool childScaleHeight;
		public bool reverseArrangement;
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }
		public enum Axis { Horizontal = 0, Vertical = 1 }
		public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

		public Corner startCorner;
		public Axis startAxis;
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing;
		public Constraint constraint;
		[SerializeField] private int m_ConstraintCount = 2;
		public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Math.Max(1, value); } }
	}

	public class ContentSizeFitter : UIBehaviour, ILayoutController
	{
		public enum FitMode { Unconstrained = 0, MinSize = 1, PreferredSize = 2 }
		public FitMode horizontalFit;
		public FitMode verticalFit;
		public virtual void SetLayoutHorizontal() { }
		public virtual void SetLayoutVertical() { }
	}

	public class LayoutElement : UIBehaviour, ILayoutElement, ILayoutIgnorer
	{
		[SerializeField] private bool m_IgnoreLayout;
		public virtual bool ignoreLayout { get { return m_IgnoreLayout; } set { m_IgnoreLayout = value; } }
		public float minWidth = -1f, minHeight = -1f, preferredWidth = -1f, preferredHeight = -1f, flexibleWidth = -1f, flexibleHeight = -1f;
		public int layoutPriority = 1;
	}

	public static class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
		public static void MarkLayoutForRebuild(RectTransform rect) { }
	}

	public class Mask : UIBehaviour
	{
		public bool showMaskGraphic = true;
		public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
		public Graphic graphic { get { return GetComponent<Graphic>(); } }
		public virtual bool MaskEnabled() { return IsActive() && graphic != null; }
	}

	public class RectMask2D : UIBehaviour
	{
		public Vector4 padding;
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		protected Graphic graphic { get { return GetComponent<Graphic>(); } }
		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Shadow : BaseMeshEffect
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
		public Vector2 effectDistance = new Vector2(1f, -1f);
		public bool useGraphicAlpha = true;
		public override void ModifyMesh(VertexHelper vh) { }
	}

	public class Outline : Shadow { }

	/// <summary>The vertices of a graphic's mesh; a blank graphic has none.</summary>
	public class VertexHelper : IDisposable
	{
		private readonly List<UIVertex> m_Vertices = new List<UIVertex>();
		public int currentVertCount { get { return m_Vertices.Count; } }
		public int currentIndexCount { get { return 0; } }
		public void Clear() { m_Vertices.Clear(); }
		public void AddVert(UIVertex v) { m_Vertices.Add(v); }
		public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_Vertices[i]; }
		public void SetUIVertex(UIVertex vertex, int i) { m_Vertices[i] = vertex; }
		public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(m_Vertices); }
		public void Dispose() { }
	}
}

namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Vector3 normal;
		public Vector4 tangent;
		public Color32 color;
		public Vector4 uv0, uv1, uv2, uv3;
		public static UIVertex simpleVert = new UIVertex { color = new Color32(255, 255, 255, 255), normal = new Vector3(0f, 0f, -1f) };
	}
}
