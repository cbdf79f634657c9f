// Stand-in of the Unity engine: UI graphics (Graphic, Text, Image, RawImage), Canvas, CanvasGroup, CanvasRenderer; they draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum VerticalWrapMode { Truncate, Overflow }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
		public float scaleFactor = 1f;
		public float referencePixelsPerUnit = 100f;
		public float planeDistance = 100f;
		public bool overrideSorting;
		public bool pixelPerfect;
		public int sortingOrder;
		public int sortingLayerID;
		public string sortingLayerName = "Default";
		public bool isRootCanvas { get { return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null; } }
		public Canvas rootCanvas
		{
			get
			{
				Canvas root = this;
				for (Transform t = transform.parent; t != null; t = t.parent)
				{
					Canvas c = t.GetComponent<Canvas>();
					if (c != null) root = c;
				}
				return root;
			}
		}
		public static void ForceUpdateCanvases() { }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
		public bool ignoreParentGroups;
	}

	public class CanvasRenderer : Component
	{
		private Color m_Color = Color.white;
		private float m_Alpha = 1f;
		public Material material;
		public Texture texture;
		public bool cull;
		public int materialCount = 1;
		public Color GetColor() { return m_Color; }
		public void SetColor(Color color) { m_Color = color; }
		public float GetAlpha() { return m_Alpha; }
		public void SetAlpha(float alpha) { m_Alpha = alpha; }
		public void SetMaterial(Material material, Texture texture) { this.material = material; this.texture = texture; }
		public void SetTexture(Texture texture) { this.texture = texture; }
		public Material GetMaterial() { return material; }
		public void Clear() { }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		private static Material s_DefaultMaterial;
		public static Material defaultGraphicMaterial { get { return s_DefaultMaterial ?? (s_DefaultMaterial = new Material((Shader)null) { name = "Default UI Material" }); } }

		[SerializeField] protected Material m_Material;
		[SerializeField] private Color m_Color = Color.white;
		[SerializeField] private bool m_RaycastTarget = true;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; } }
		public virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }
		public virtual Material materialForRendering { get { return material; } }
		public virtual Texture mainTexture { get { return null; } }
		public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
		public CanvasRenderer canvasRenderer
		{
			get { CanvasRenderer r = GetComponent<CanvasRenderer>(); return r != null ? r : gameObject.AddComponent<CanvasRenderer>(); }
		}
		public int depth { get { return transform.GetSiblingIndex(); } }

		public virtual void SetAllDirty() { }
		public virtual void SetLayoutDirty() { }
		public virtual void SetVerticesDirty() { }
		public virtual void SetMaterialDirty() { }
		public virtual void SetNativeSize() { }
		public virtual bool Raycast(Vector2 sp, Camera eventCamera) { return isActiveAndEnabled && raycastTarget; }

		/// <summary>Blank: there is no tween; the final alpha is applied at once.</summary>
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { canvasRenderer.SetColor(targetColor); }
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB) { canvasRenderer.SetColor(targetColor); }
	}

	public abstract class MaskableGraphic : Graphic
	{
		public bool maskable = true;
		public bool isMaskingGraphic;
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = "";
		public Font font;
		public int fontSize = 14;
		public FontStyle fontStyle;
		public float lineSpacing = 1f;
		public bool supportRichText = true;
		public bool alignByGeometry;
		public bool resizeTextForBestFit;
		public int resizeTextMinSize = 10;
		public int resizeTextMaxSize = 40;
		public TextAnchor alignment;
		public HorizontalWrapMode horizontalOverflow;
		public VerticalWrapMode verticalOverflow;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public override Texture mainTexture { get { return font != null ? font.material != null ? font.material.mainTexture : null : null; } }
		public float preferredWidth { get { return m_Text.Length * fontSize * 0.5f; } }
		public float preferredHeight { get { return (m_Text.Split('\n').Length) * fontSize * lineSpacing; } }
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
		public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }

		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private float m_FillAmount = 1f;
		public Sprite overrideSprite;
		public Type type;
		public bool preserveAspect;
		public bool fillCenter = true;
		public FillMethod fillMethod = FillMethod.Radial360;
		public int fillOrigin;
		public bool fillClockwise = true;
		public bool useSpriteMesh;
		public float alphaHitTestMinimumThreshold;
		public float pixelsPerUnitMultiplier = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public override Texture mainTexture { get { return m_Sprite != null ? m_Sprite.texture : null; } }
		public bool hasBorder { get { return false; } }
		public float pixelsPerUnit { get { return m_Sprite != null ? m_Sprite.pixelsPerUnit : 100f; } }

		public override void SetNativeSize()
		{
			if (m_Sprite == null) return;
			RectTransform rt = rectTransform;
			if (rt != null) rt.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
		}
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
		public override Texture mainTexture { get { return texture; } }

		public override void SetNativeSize()
		{
			RectTransform rt = rectTransform;
			if (texture != null && rt != null) rt.sizeDelta = new Vector2(texture.width, texture.height);
		}
	}

	public class GraphicRaycaster : BaseRaycaster
	{
		public enum BlockingObjects { None = 0, TwoD = 1, ThreeD = 2, All = 3 }
		public bool ignoreReversedGraphics = true;
		public BlockingObjects blockingObjects;
	}
}
