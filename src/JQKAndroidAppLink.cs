/*
 * Keeps a tooltip object hidden at start, shows it while the pointer is over this element, hides
 * it on exit, and while it is shown moves it to follow the mouse every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class JQKAndroidAppLink : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	[SerializeField]
	private JQKGameManager gameLogic;

	[SerializeField]
	Canvas parentCanvas;

	[SerializeField]
	private GameObject m_tooltip;
	// Use this for initialization
	void Start () {

		m_tooltip.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		if (m_tooltip.activeSelf) {
			Vector2 movePos;
			// The mouse's screen point becomes a point local to the canvas rectangle, using the
			// canvas camera, and TransformPoint turns that back into the world position the
			// tooltip is placed at.
			RectTransformUtility.ScreenPointToLocalPointInRectangle ((parentCanvas.transform as RectTransform), Input.mousePosition, parentCanvas.worldCamera, out movePos);
			Vector3 pos = parentCanvas.transform.TransformPoint (movePos);
			m_tooltip.transform.position = pos;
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
