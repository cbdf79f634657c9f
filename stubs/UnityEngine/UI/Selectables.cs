// Stand-in of the Unity engine: selectable UI controls (Selectable, Button, Toggle, Scrollbar).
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

		public static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock
				{
					normalColor = new Color32(255, 255, 255, 255)
				};
			}
		}
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, ISelectHandler, IDeselectHandler
	{
		public static List<Selectable> allSelectables = new List<Selectable>();

		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private Graphic m_TargetGraphic;
		public ColorBlock colors = ColorBlock.defaultColorBlock;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }

		protected override void Awake()
		{
			if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
		}

		protected override void OnEnable()
		{
			allSelectables.RemoveAll(s => s == null);
			if (!allSelectables.Contains(this)) allSelectables.Add(this);
		}
		protected override void OnDisable() { allSelectables.Remove(this); }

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

		public virtual void Select()
		{
			EventSystem es = EventSystem.current;
			if (es == null || es.alreadySelecting) return;
			es.SetSelectedGameObject(gameObject);
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			if (IsInteractable() && EventSystem.current != null)
				EventSystem.current.SetSelectedGameObject(gameObject, eventData);
		}

		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }

		/// <summary>Nearest active interactable selectable whose position lies in the direction (screen position of the transforms).</summary>
		public Selectable FindSelectable(Vector3 dir)
		{
			// Only transform positions are compared here, whereas Unity measures from the edge of
			// this RectTransform toward the direction and skips selectables whose navigation is
			// set to none. A candidate 1 unit ahead scores 1/1 = 1 and beats one 2 units ahead,
			// which scores 2/4 = 0.5.
			dir = dir.normalized;
			Vector3 pos = transform.position;
			float best = float.NegativeInfinity;
			Selectable bestPick = null;
			foreach (Selectable sel in allSelectables)
			{
				if (sel == this || sel == null || !sel.IsInteractable()) continue;
				Vector3 v = sel.transform.position - pos;
				float dot = Vector3.Dot(dir, v);
				if (dot <= 0f) continue;
				float score = dot / v.sqrMagnitude;
				if (score > best) { best = score; bestPick = sel; }
			}
			return bestPick;
		}

		public virtual Selectable FindSelectableOnUp() { return FindSelectable(Vector3.up); }
		public virtual Selectable FindSelectableOnDown() { return FindSelectable(Vector3.down); }
	}

	public class Button : Selectable, IPointerClickHandler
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
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] private bool m_IsOn;

		public bool isOn { get { return m_IsOn; } set { Set(value); } }

		private void Set(bool value)
		{
			if (m_IsOn == value) return;
			m_IsOn = value;
			onValueChanged.Invoke(m_IsOn);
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
	}

	public class Scrollbar : Selectable
	{
		[SerializeField] private float m_Value;

		/// <summary>
		/// Unity's setter also raises onValueChanged when the value changes; this stub has no such
		/// event.
		/// </summary>
		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
	}
}
