// Stand-in of the Unity engine: TextMesh Pro texts and dropdown (text kept, nothing drawn).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] protected string m_text = "";

		public virtual string text { get { return m_text; } set { m_text = value ?? ""; } }
	}

	public class TextMeshProUGUI : TMP_Text { }

	public class TMP_Dropdown : Selectable
	{
		[SerializeField] protected int m_Value;

		public int value { get { return m_Value; } }
	}
}
