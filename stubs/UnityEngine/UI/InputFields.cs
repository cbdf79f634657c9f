// Stand-in of the Unity engine: InputField (text kept).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class InputField : Selectable, IPointerClickHandler
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }

		[SerializeField] protected string m_Text = "";
		public SubmitEvent onEndEdit = new SubmitEvent();
		[NonSerialized] private bool m_Focused;

		/// <summary>
		/// Setting the text raises no event here, whereas Unity's setter raises onValueChanged when
		/// the text changes.
		/// </summary>
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }

		protected override void OnEnable()
		{
			base.OnEnable();
			string caretName = transform.name + " Input Caret";
			Transform old = null;
			foreach (Transform ch in transform) if (ch.name.EndsWith(" Input Caret")) old = ch;
			if (old != null) old.name = caretName;
			else
			{
				GameObject caret = new GameObject(caretName);
				caret.AddComponent<CanvasRenderer>();
				caret.transform.SetParent(transform, false);
				caret.transform.SetAsFirstSibling();
			}
		}

		public void ActivateInputField() { m_Focused = true; }

		/// <summary>Leaves edit mode; onEndEdit gets the text, as when the field loses focus.</summary>
		public void DeactivateInputField()
		{
			if (!m_Focused) return;
			m_Focused = false;
			onEndEdit.Invoke(m_Text);
		}

		public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
		public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			if (IsActive() && IsInteractable()) ActivateInputField();
		}
	}
}
