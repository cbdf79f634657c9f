/*
 * Shows a tooltip while the pointer is over this element and moves it to the mouse position each
 * frame. The mouse's screen position is converted into the parent canvas's local space and back to
 * world space, so placement follows the canvas's render camera.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CRAndroidAppLink : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	[SerializeField]
	private CRGameManager gameLogic;

	[SerializeField]
	private GameObject m_tooltip;

	[SerializeField]
	private Canvas parentCanvas;

	private void Start()
	{
		m_tooltip.SetActive(value: false);
	}

	private void Update()
	{
		if (m_tooltip.activeSelf)
		{
			RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out var localPoint);
			Vector3 position = parentCanvas.transform.TransformPoint(localPoint);
			m_tooltip.transform.position = position;
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		m_tooltip.SetActive(value: true);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		m_tooltip.SetActive(value: false);
	}
}
