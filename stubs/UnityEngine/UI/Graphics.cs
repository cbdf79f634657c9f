// Stand-in of the Unity engine: UI graphics (Graphic, Text, Image, RawImage), Canvas, CanvasGroup, CanvasRenderer; they draw nothing.
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { WorldSpace = 2 }
	public enum TextAnchor { UpperLeft = 0, MiddleCenter = 4 }

	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
	}

	public class CanvasGroup : Behaviour
	{
		public bool interactable = true;
		public bool blocksRaycasts = true;
		public bool ignoreParentGroups;
	}

	public class CanvasRenderer : Component
	{
		public Material material;
		public Texture texture;
		public void SetMaterial(Material material, Texture texture) { this.material = material; this.texture = texture; }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		private static Material s_DefaultMaterial;
		/// <summary>
		/// The shared default material has no shader here, whereas Unity's default UI material uses
		/// the built-in default UI shader.
		/// </summary>
		public static Material defaultGraphicMaterial { get { return s_DefaultMaterial ?? (s_DefaultMaterial = new Material((Shader)null) { name = "Default UI Material" }); } }

		[SerializeField] protected Material m_Material;
		[SerializeField] private Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; } }
		public virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = "";
		public TextAnchor alignment;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private float m_FillAmount = 1f;
		public float alphaHitTestMinimumThreshold;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class RawImage : MaskableGraphic { }

	public class GraphicRaycaster : BaseRaycaster { }
}
