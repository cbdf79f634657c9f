using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows a tooltip object while the pointer is over this UI element and moves it with the mouse
/// every frame while it is active.
/// </summary>
public class ERTimerAndroid : MonoBehaviour ,IPointerExitHandler,IPointerEnterHandler {

	[SerializeField]
	private ERGameManagerTimer gameLogic;
	[SerializeField]
	private GameObject m_tooltip;
	[SerializeField]
	private Canvas parentCanvas;

	// Use this for initialization
	void Start () {
		m_tooltip.SetActive (false);
	}


	// Update is called once per frame
	void Update () {
		if(m_tooltip.activeSelf){
			Vector2 pos;
			// The mouse's screen point becomes a canvas-local point, and TransformPoint turns that
			// into the world position the tooltip is placed at.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out pos);
			Vector3 posw = parentCanvas.transform.TransformPoint(pos);
			m_tooltip.transform.position = posw;	
		}
	}

	public void OnPointerEnter(PointerEventData eventData){
		m_tooltip.SetActive (true);	
		
	}
	public void OnPointerExit(PointerEventData eventData){
		m_tooltip.SetActive (false);	
	}
}
