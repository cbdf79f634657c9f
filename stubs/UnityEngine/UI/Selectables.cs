// Stand-in of the Unity engine: selectable UI controls (Selectable, Button, Toggle, ToggleGroup, Slider, Scrollbar, InputField, Dropdown, ScrollRect).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor;
		public Color highlightedColor;
		public Color pressedColor;
		public Color selectedColor;
		public Color disabledColor;
		public float colorMultiplier;
		public float fadeDuration;

		public static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock
				{
					normalColor = new Color32(255, 255, 255, 255), highlightedColor = new Color32(245, 245, 245, 255),
					pressedColor = new Color32(200, 200, 200, 255), selectedColor = new Color32(245, 245, 245, 255),
					disabledColor = new Color32(200, 200, 200, 128), colorMultiplier = 1f, fadeDuration = 0.1f
				};
			}
		}
	}

	[Serializable]
	public struct SpriteState
	{
		public Sprite highlightedSprite;
		public Sprite pressedSprite;
		public Sprite selectedSprite;
		public Sprite disabledSprite;
	}

	[Serializable]
	public struct Navigation
	{
		[Flags] public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
		public Mode mode;
		public Selectable selectOnUp;
		public Selectable selectOnDown;
		public Selectable selectOnLeft;
		public Selectable selectOnRight;
		public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler, IMoveHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

		public static List<Selectable> allSelectables = new List<Selectable>();

		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private Graphic m_TargetGraphic;
		public Transition transition = Transition.ColorTint;
		public ColorBlock colors = ColorBlock.defaultColorBlock;
		public SpriteState spriteState;
		public Navigation navigation = Navigation.defaultNavigation;
		public AnimationTriggers animationTriggers = new AnimationTriggers();

		protected bool isPointerInside { get; set; }
		protected bool isPointerDown { get; set; }
		protected bool hasSelection { get; set; }

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
		public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }
		public Animator animator { get { return GetComponent<Animator>(); } }

		protected override void Awake()
		{
			if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
		}

		protected override void OnEnable()
		{
			allSelectables.RemoveAll(s => s == null);
			if (!allSelectables.Contains(this)) allSelectables.Add(this);
		}
		protected override void OnDisable() { allSelectables.Remove(this); isPointerDown = false; isPointerInside = false; }

		/// <summary>Interactable and not blocked by a CanvasGroup above it.</summary>
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
				{
					if (g.enabled && !g.interactable) return false;
					if (g.enabled && g.ignoreParentGroups) return true;
				}
			}
			return true;
		}

		protected SelectionState currentSelectionState
		{
			get
			{
				if (!IsInteractable()) return SelectionState.Disabled;
				if (isPointerDown) return SelectionState.Pressed;
				if (hasSelection) return SelectionState.Selected;
				if (isPointerInside) return SelectionState.Highlighted;
				return SelectionState.Normal;
			}
		}

		public virtual void Select()
		{
			EventSystem es = EventSystem.current;
			if (es == null || es.alreadySelecting) return;
			es.SetSelectedGameObject(gameObject);
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			if (IsInteractable() && navigation.mode != Navigation.Mode.None && EventSystem.current != null)
				EventSystem.current.SetSelectedGameObject(gameObject, eventData);
			isPointerDown = true;
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left) isPointerDown = false;
		}

		public virtual void OnPointerEnter(PointerEventData eventData) { isPointerInside = true; }
		public virtual void OnPointerExit(PointerEventData eventData) { isPointerInside = false; }
		public virtual void OnSelect(BaseEventData eventData) { hasSelection = true; }
		public virtual void OnDeselect(BaseEventData eventData) { hasSelection = false; }

		public virtual void OnMove(AxisEventData eventData)
		{
			Selectable next = null;
			switch (eventData.moveDir)
			{
				case MoveDirection.Up: next = FindSelectableOnUp(); break;
				case MoveDirection.Down: next = FindSelectableOnDown(); break;
				case MoveDirection.Left: next = FindSelectableOnLeft(); break;
				case MoveDirection.Right: next = FindSelectableOnRight(); break;
			}
			if (next != null && next.IsActive()) eventData.selectedObject = next.gameObject;
		}

		/// <summary>Nearest active interactable selectable whose position lies in the direction (screen position of the transforms).</summary>
		public Selectable FindSelectable(Vector3 dir)
		{
			dir = dir.normalized;
			Vector3 pos = transform.position;
			float best = float.NegativeInfinity;
			Selectable bestPick = null;
			foreach (Selectable sel in allSelectables)
			{
				if (sel == this || sel == null || !sel.IsInteractable() || sel.navigation.mode == Navigation.Mode.None) continue;
				Vector3 v = sel.transform.position - pos;
				float dot = Vector3.Dot(dir, v);
				if (dot <= 0f) continue;
				float score = dot / v.sqrMagnitude;
				if (score > best) { best = score; bestPick = sel; }
			}
			return bestPick;
		}

		public virtual Selectable FindSelectableOnLeft() { return navigation.mode == Navigation.Mode.Explicit ? navigation.selectOnLeft : FindSelectable(Vector3.left); }
		public virtual Selectable FindSelectableOnRight() { return navigation.mode == Navigation.Mode.Explicit ? navigation.selectOnRight : FindSelectable(Vector3.right); }
		public virtual Selectable FindSelectableOnUp() { return navigation.mode == Navigation.Mode.Explicit ? navigation.selectOnUp : FindSelectable(Vector3.up); }
		public virtual Selectable FindSelectableOnDown() { return navigation.mode == Navigation.Mode.Explicit ? navigation.selectOnDown : FindSelectable(Vector3.down); }
	}

	[Serializable]
	public class AnimationTriggers
	{
		public string normalTrigger = "Normal";
		public string highlightedTrigger = "Highlighted";
		public string pressedTrigger = "Pressed";
		public string selectedTrigger = "Selected";
		public string disabledTrigger = "Disabled";
	}

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick ?? (m_OnClick = new ButtonClickedEvent()); } set { m_OnClick = value; } }

		private void Press()
		{
			if (!IsActive() || !IsInteractable()) return;
			onClick.Invoke();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			Press();
		}

		public virtual void OnSubmit(BaseEventData eventData) { Press(); }
	}

	public class ToggleGroup : UIBehaviour
	{
		[SerializeField] private bool m_AllowSwitchOff;
		[NonSerialized] private readonly List<Toggle> m_Toggles = new List<Toggle>();
		public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

		public void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }
		public void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }

		public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
		{
			foreach (Toggle t in m_Toggles.ToArray())
			{
				if (t == toggle) continue;
				if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
			}
		}

		public bool AnyTogglesOn() { return m_Toggles.Exists(t => t != null && t.isOn); }
		public IEnumerable<Toggle> ActiveToggles() { return m_Toggles.FindAll(t => t != null && t.isOn); }
		public Toggle GetFirstActiveToggle() { return m_Toggles.Find(t => t != null && t.isOn); }

		public void SetAllTogglesOff(bool sendCallback = true)
		{
			bool old = m_AllowSwitchOff;
			m_AllowSwitchOff = true;
			foreach (Toggle t in m_Toggles.ToArray())
				if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
			m_AllowSwitchOff = old;
		}
	}

	public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
	{
		public enum ToggleTransition { None, Fade }
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		public ToggleTransition toggleTransition = ToggleTransition.Fade;
		public Graphic graphic;
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] private ToggleGroup m_Group;
		[SerializeField] private bool m_IsOn;

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				if (m_Group != null) m_Group.UnregisterToggle(this);
				m_Group = value;
				if (m_Group != null && IsActive())
				{
					m_Group.RegisterToggle(this);
					if (m_IsOn) m_Group.NotifyToggleOn(this);
				}
			}
		}

		public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
		public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

		protected override void OnEnable()
		{
			base.OnEnable();
			if (m_Group != null) m_Group.RegisterToggle(this);
		}

		protected override void OnDisable()
		{
			if (m_Group != null) m_Group.UnregisterToggle(this);
			base.OnDisable();
		}

		private void Set(bool value, bool sendCallback)
		{
			if (m_IsOn == value) return;
			m_IsOn = value;
			if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
			{
				if (m_IsOn) m_Group.NotifyToggleOn(this, sendCallback);
				else if (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)
				{
					m_IsOn = true;
					return;
				}
			}
			if (graphic != null) graphic.canvasRenderer.SetAlpha(m_IsOn ? 1f : 0f);
			if (sendCallback) onValueChanged.Invoke(m_IsOn);
		}

		private void InternalToggle()
		{
			if (!IsActive() || !IsInteractable()) return;
			isOn = !isOn;
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			InternalToggle();
		}

		public virtual void OnSubmit(BaseEventData eventData) { InternalToggle(); }
	}

	public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable] public class SliderEvent : UnityEvent<float> { }

		public RectTransform fillRect;
		public RectTransform handleRect;
		public Direction direction;
		[SerializeField] private float m_MinValue;
		[SerializeField] private float m_MaxValue = 1f;
		[SerializeField] private bool m_WholeNumbers;
		[SerializeField] protected float m_Value;
		public SliderEvent onValueChanged = new SliderEvent();

		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value, true); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value, true); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value, true); } }
		public virtual float value { get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; } set { Set(value, true); } }
		public float normalizedValue
		{
			get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, value); }
			set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
		}

		public virtual void SetValueWithoutNotify(float input) { Set(input, false); }

		protected virtual void Set(float input, bool sendCallback)
		{
			float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (m_WholeNumbers) v = Mathf.Round(v);
			if (m_Value == v) return;
			m_Value = v;
			if (sendCallback) onValueChanged.Invoke(v);
		}

		public virtual void OnDrag(PointerEventData eventData) { }
		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { eventData.useDragThreshold = false; }
	}

	public class Scrollbar : Selectable, IDragHandler, IBeginDragHandler
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable] public class ScrollEvent : UnityEvent<float> { }

		public RectTransform handleRect;
		public Direction direction;
		[SerializeField] private float m_Value;
		[SerializeField] private float m_Size = 0.2f;
		public int numberOfSteps;
		public ScrollEvent onValueChanged = new ScrollEvent();

		public float value
		{
			get { return numberOfSteps > 1 ? Mathf.Round(m_Value * (numberOfSteps - 1)) / (numberOfSteps - 1) : m_Value; }
			set { Set(value, true); }
		}
		public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); } }

		public virtual void SetValueWithoutNotify(float input) { Set(input, false); }

		private void Set(float input, bool sendCallback)
		{
			float v = Mathf.Clamp01(input);
			if (m_Value == v) return;
			m_Value = v;
			if (sendCallback) onValueChanged.Invoke(value);
		}

		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnDrag(PointerEventData eventData) { }
	}

	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }
		public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

		public RectTransform content;
		public RectTransform viewport;
		public bool horizontal = true;
		public bool vertical = true;
		public MovementType movementType = MovementType.Elastic;
		public float elasticity = 0.1f;
		public bool inertia = true;
		public float decelerationRate = 0.135f;
		public float scrollSensitivity = 1f;
		public Vector2 velocity;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		[SerializeField] private Scrollbar m_HorizontalScrollbar;
		[SerializeField] private Scrollbar m_VerticalScrollbar;
		private Vector2 m_Normalized = new Vector2(0f, 1f);

		public Scrollbar horizontalScrollbar { get { return m_HorizontalScrollbar; } set { m_HorizontalScrollbar = value; } }
		public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } set { m_VerticalScrollbar = value; } }
		public float horizontalNormalizedPosition { get { return m_Normalized.x; } set { normalizedPosition = new Vector2(value, m_Normalized.y); } }
		public float verticalNormalizedPosition { get { return m_Normalized.y; } set { normalizedPosition = new Vector2(m_Normalized.x, value); } }
		public Vector2 normalizedPosition
		{
			get { return m_Normalized; }
			set
			{
				Vector2 v = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
				if (v == m_Normalized) return;
				m_Normalized = v;
				if (m_HorizontalScrollbar != null) m_HorizontalScrollbar.value = v.x;
				if (m_VerticalScrollbar != null) m_VerticalScrollbar.value = v.y;
				onValueChanged.Invoke(v);
			}
		}

		public void StopMovement() { velocity = Vector2.zero; }
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }
		public virtual void OnScroll(PointerEventData data) { }
	}
}
