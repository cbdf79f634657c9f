// Stand-in of the Unity engine: InputField and Dropdown (text kept and shown through their Text children).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class InputField : Selectable, IPointerClickHandler, ISubmitHandler, IUpdateSelectedHandler
	{
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
		public enum InputType { Standard, AutoCorrect, Password }
		public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
		public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		public delegate char OnValidateInput(string text, int charIndex, char addedChar);

		[SerializeField] protected Text m_TextComponent;
		[SerializeField] protected Graphic m_Placeholder;
		[SerializeField] protected string m_Text = "";
		[SerializeField] private int m_CharacterLimit;
		[SerializeField] private ContentType m_ContentType;
		public InputType inputType;
		public LineType lineType;
		public bool readOnly;
		public char asteriskChar = '*';
		public float caretBlinkRate = 0.85f;
		public int caretWidth = 1;
		public Color selectionColor = new Color(0.66f, 0.8f, 1f, 0.75f);
		public bool shouldHideMobileInput;
		public OnValidateInput onValidateInput;
		public SubmitEvent onEndEdit = new SubmitEvent();
		public SubmitEvent onSubmit = new SubmitEvent();
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		[NonSerialized] private bool m_Focused;

		public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
		public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; UpdateLabel(); } }
		public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Math.Max(0, value); SetText(m_Text, true); } }
		public ContentType contentType { get { return m_ContentType; } set { m_ContentType = value; UpdateLabel(); } }
		public bool isFocused { get { return m_Focused; } }
		public bool multiLine { get { return lineType != LineType.SingleLine; } }
		public int caretPosition { get; set; }
		public int selectionAnchorPosition { get; set; }
		public int selectionFocusPosition { get; set; }

		public string text { get { return m_Text; } set { SetText(value, true); } }
		public void SetTextWithoutNotify(string input) { SetText(input, false); }

		protected virtual void SetText(string value, bool sendCallback)
		{
			string v = Validate(value ?? "");
			if (v == m_Text) { UpdateLabel(); return; }
			m_Text = v;
			caretPosition = selectionAnchorPosition = selectionFocusPosition = v.Length;
			UpdateLabel();
			if (sendCallback) onValueChanged.Invoke(m_Text);
		}

		private string Validate(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in value)
			{
				if (m_CharacterLimit > 0 && sb.Length >= m_CharacterLimit) break;
				char ch = c;
				if (onValidateInput != null) ch = onValidateInput(sb.ToString(), sb.Length, ch);
				else if (m_ContentType == ContentType.IntegerNumber || m_ContentType == ContentType.Pin)
				{
					if (!char.IsDigit(ch) && !(ch == '-' && sb.Length == 0 && m_ContentType == ContentType.IntegerNumber)) ch = '\0';
				}
				else if (m_ContentType == ContentType.DecimalNumber)
				{
					if (!char.IsDigit(ch) && !(ch == '-' && sb.Length == 0) && !(ch == '.' && sb.ToString().IndexOf('.') < 0)) ch = '\0';
				}
				if (ch != '\0') sb.Append(ch);
			}
			return sb.ToString();
		}

		/// <summary>Shows the text (asterisks for passwords) in textComponent, and the placeholder only when empty.</summary>
		public void ForceLabelUpdate() { UpdateLabel(); }

		protected void UpdateLabel()
		{
			if (m_TextComponent != null)
				m_TextComponent.text = (m_ContentType == ContentType.Password || inputType == InputType.Password) ? new string(asteriskChar, m_Text.Length) : m_Text;
			if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
		}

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
			UpdateLabel();
		}

		public void ActivateInputField() { m_Focused = true; }

		/// <summary>Leaves edit mode; onEndEdit gets the text, as when the field loses focus.</summary>
		public void DeactivateInputField()
		{
			if (!m_Focused) return;
			m_Focused = false;
			onEndEdit.Invoke(m_Text);
		}

		public void MoveTextEnd(bool shift) { caretPosition = m_Text.Length; }
		public void MoveTextStart(bool shift) { caretPosition = 0; }

		public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
		public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			if (IsActive() && IsInteractable()) ActivateInputField();
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) return;
			onSubmit.Invoke(m_Text);
			DeactivateInputField();
		}

		public virtual void OnUpdateSelected(BaseEventData eventData) { }
	}

	public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
	{
		[Serializable]
		public class OptionData
		{
			public string text;
			public Sprite image;
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
			public OptionData(Sprite image) { this.image = image; }
			public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
		}

		[Serializable] public class DropdownEvent : UnityEvent<int> { }

		public RectTransform template;
		public Text captionText;
		public Image captionImage;
		public Text itemText;
		public Image itemImage;
		public float alphaFadeSpeed = 0.15f;
		[SerializeField] private int m_Value;
		[SerializeField] private List<OptionData> m_Options = new List<OptionData>();
		public DropdownEvent onValueChanged = new DropdownEvent();
		[NonSerialized] private bool m_Shown;

		public List<OptionData> options { get { return m_Options ?? (m_Options = new List<OptionData>()); } set { m_Options = value; RefreshShownValue(); } }
		public int value { get { return m_Value; } set { Set(value, true); } }
		public void SetValueWithoutNotify(int input) { Set(input, false); }

		private void Set(int v, bool sendCallback)
		{
			if (options.Count == 0) v = 0; else v = Mathf.Clamp(v, 0, options.Count - 1);
			if (v == m_Value && options.Count > 0) { RefreshShownValue(); return; }
			m_Value = v;
			RefreshShownValue();
			if (sendCallback) onValueChanged.Invoke(m_Value);
		}

		public void RefreshShownValue()
		{
			OptionData d = m_Value >= 0 && m_Value < options.Count ? options[m_Value] : null;
			if (captionText != null) captionText.text = d != null && d.text != null ? d.text : "";
			if (captionImage != null) { captionImage.sprite = d != null ? d.image : null; captionImage.enabled = captionImage.sprite != null; }
		}

		public void AddOptions(List<OptionData> options) { this.options.AddRange(options); RefreshShownValue(); }
		public void AddOptions(List<string> options) { foreach (string s in options) this.options.Add(new OptionData(s)); RefreshShownValue(); }
		public void AddOptions(List<Sprite> options) { foreach (Sprite s in options) this.options.Add(new OptionData(s)); RefreshShownValue(); }
		public void ClearOptions() { options.Clear(); m_Value = 0; RefreshShownValue(); }

		public bool IsExpanded { get { return m_Shown; } }
		public void Show() { if (IsActive() && IsInteractable()) m_Shown = true; }
		public void Hide() { m_Shown = false; }
		public virtual void OnPointerClick(PointerEventData eventData) { Show(); }
		public virtual void OnSubmit(BaseEventData eventData) { Show(); }
		public virtual void OnCancel(BaseEventData eventData) { Hide(); }
	}
}
