/*
 * Pointer enter and exit show and hide a tooltip, and while it is shown, Update moves it to the
 * mouse position every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LCAndroidAppLink : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	[SerializeField] private LCGameManager gameLogic;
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

			// The screen point goes into canvas-local space through the canvas camera, then back
			// to world space, so the tooltip lands under the cursor.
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
