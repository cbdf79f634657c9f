/*
 * Shows a tooltip object while the pointer is over this UI element and keeps it under the mouse
 * cursor. It starts hidden, pointer enter shows it and pointer exit hides it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AndroidAppLink : MonoBehaviour ,  IPointerEnterHandler , IPointerExitHandler
{
	[SerializeField]
	SingleChanceGameManager gameLogic;
	[SerializeField]
	GameObject m_tooltip;
	[SerializeField]
	Canvas parentCanvas;
	// Use this for initialization
	void Start ()
	{
		m_tooltip.SetActive ( false );
	}

	// Update is called once per frame
	void Update ()
	{
		if ( m_tooltip.activeSelf )
		{
			Vector2 localPoint;
			// The mouse's screen position is mapped into the canvas rectangle using the canvas
			// camera, then turned back into world space so the tooltip lines up with the cursor
			// whatever the canvas scale.
			RectTransformUtility.ScreenPointToLocalPointInRectangle ( parentCanvas.transform as RectTransform , Input.mousePosition , parentCanvas.worldCamera , out localPoint );
			Vector3 finalPos = parentCanvas.transform.TransformPoint ( localPoint );
			m_tooltip.transform.position = finalPos;
		}

	}

	public void OnPointerEnter (PointerEventData eventData)
	{
		m_tooltip.SetActive ( true );
	}

	public void OnPointerExit (PointerEventData eventData)
	{
		m_tooltip.SetActive ( false );
	}
}
