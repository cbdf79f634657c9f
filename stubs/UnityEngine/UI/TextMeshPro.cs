// Stand-in of the Unity engine: TextMesh Pro texts, dropdown and input field (text kept, nothing drawn).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions
	{
		TopLeft = 257, Top = 258, TopRight = 260, Left = 513, Center = 514, Right = 516,
		BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, Justified = 528, Midline = 4610, Capline = 8706
	}

	[Flags] public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64 }
	public enum TextOverflowModes { Overflow = 0, Ellipsis = 1, Masking = 2, Truncate = 3, ScrollRect = 4, Page = 5, Linked = 6 }

	public class TMP_FontAsset : ScriptableObject { }

	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] protected string m_text = "";
		public TMP_FontAsset font;
		public float fontSize = 36f;
		public bool enableAutoSizing;
		public FontStyles fontStyle;
		public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
		public bool richText = true;
		public bool enableWordWrapping = true;
		public TextOverflowModes overflowMode;

		public virtual string text { get { return m_text; } set { m_text = value ?? ""; } }
		public void SetText(string sourceText) { text = sourceText; }
	}

	public class TextMeshProUGUI : TMP_Text { }

	public class TextMeshPro : TMP_Text
	{
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class TMP_Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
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
		public TMP_Text captionText;
		public Image captionImage;
		public Graphic placeholder;
		public TMP_Text itemText;
		public Image itemImage;
		[SerializeField] private int m_Value;
		[SerializeField] private List<OptionData> m_Options = new List<OptionData>();
		public DropdownEvent onValueChanged = new DropdownEvent();
		[NonSerialized] private bool m_Shown;

		public List<OptionData> options { get { return m_Options ?? (m_Options = new List<OptionData>()); } set { m_Options = value; RefreshShownValue(); } }
		public int value { get { return m_Value; } set { Set(value, true); } }
		public void SetValueWithoutNotify(int input) { Set(input, false); }

		/// <summary>With a placeholder, -1 means nothing chosen.</summary>
		private void Set(int v, bool sendCallback)
		{
			int min = placeholder != null ? -1 : 0;
			v = options.Count == 0 ? min : Mathf.Clamp(v, min, options.Count - 1);
			if (v == m_Value) { RefreshShownValue(); return; }
			m_Value = v;
			RefreshShownValue();
			if (sendCallback) onValueChanged.Invoke(m_Value);
		}

		public void RefreshShownValue()
		{
			OptionData d = m_Value >= 0 && m_Value < options.Count ? options[m_Value] : null;
			if (captionText != null) captionText.text = d != null && d.text != null ? d.text : "";
			if (captionImage != null) { captionImage.sprite = d != null ? d.image : null; captionImage.enabled = captionImage.sprite != null; }
			if (placeholder != null) placeholder.enabled = d == null;
		}

		public void AddOptions(List<OptionData> options) { this.options.AddRange(options); RefreshShownValue(); }
		public void AddOptions(List<string> options) { foreach (string s in options) this.options.Add(new OptionData(s)); RefreshShownValue(); }
		public void AddOptions(List<Sprite> options) { foreach (Sprite s in options) this.options.Add(new OptionData(s)); RefreshShownValue(); }
		public void ClearOptions() { options.Clear(); m_Value = placeholder != null ? -1 : 0; RefreshShownValue(); }

		public bool IsExpanded { get { return m_Shown; } }
		public void Show() { if (IsActive() && IsInteractable()) m_Shown = true; }
		public void Hide() { m_Shown = false; }
		public virtual void OnPointerClick(PointerEventData eventData) { Show(); }
		public virtual void OnSubmit(BaseEventData eventData) { Show(); }
		public virtual void OnCancel(BaseEventData eventData) { Hide(); }
	}

	public class TMP_InputField : Selectable, IPointerClickHandler, ISubmitHandler
	{
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[Serializable] public class SelectionEvent : UnityEvent<string> { }

		public TMP_Text textComponent;
		public Graphic placeholder;
		public int characterLimit;
		public ContentType contentType;
		public bool readOnly;
		public char asteriskChar = '*';
		public SubmitEvent onEndEdit = new SubmitEvent();
		public SubmitEvent onSubmit = new SubmitEvent();
		public SelectionEvent onSelect = new SelectionEvent();
		public SelectionEvent onDeselect = new SelectionEvent();
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		[SerializeField] protected string m_Text = "";
		[NonSerialized] private bool m_Focused;

		public bool isFocused { get { return m_Focused; } }
		public string text { get { return m_Text; } set { SetText(value, true); } }
		public void SetTextWithoutNotify(string input) { SetText(input, false); }

		private void SetText(string value, bool sendCallback)
		{
			string v = value ?? "";
			if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
			bool changed = v != m_Text;
			m_Text = v;
			if (textComponent != null) textComponent.text = contentType == ContentType.Password ? new string(asteriskChar, v.Length) : v;
			if (placeholder != null) placeholder.enabled = v.Length == 0;
			if (changed && sendCallback) onValueChanged.Invoke(m_Text);
		}

		public void ActivateInputField() { m_Focused = true; }
		public void DeactivateInputField(bool clearSelection = false)
		{
			if (!m_Focused) return;
			m_Focused = false;
			onEndEdit.Invoke(m_Text);
		}

		public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); onSelect.Invoke(m_Text); }
		public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); onDeselect.Invoke(m_Text); base.OnDeselect(eventData); }
		public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) ActivateInputField(); }
		public virtual void OnSubmit(BaseEventData eventData) { if (!IsActive() || !IsInteractable()) return; onSubmit.Invoke(m_Text); DeactivateInputField(); }
	}
}
