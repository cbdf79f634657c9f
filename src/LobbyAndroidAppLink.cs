/*
 * Hides a tooltip at start, shows it when the pointer enters this element and hides it on exit;
 * while it is shown, the tooltip is kept at the mouse every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LobbyAndroidAppLink : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	[SerializeField] private LobbyScript gameLogic;
	[SerializeField] private GameObject m_tooltip;
	[SerializeField] private Canvas parentCanvas;

	// Start is called before the first frame update
	void Start()
	{
		m_tooltip.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		if (m_tooltip.activeSelf)
		{
			Vector2 localPoint;

			// Mapping through canvas-local coordinates with the canvas camera, then into world
			// space, gives a position the tooltip transform can use directly.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out localPoint);
			Vector3 position = parentCanvas.transform.TransformPoint(localPoint);

			m_tooltip.transform.position = position;
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		m_tooltip.SetActive(true);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		m_tooltip.SetActive(false);

	}
}
