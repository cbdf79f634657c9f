using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows a tooltip while the pointer is over this element and moves it to follow the pointer.
/// </summary>
public class DCAndroidAppLink : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	[SerializeField] DCGameManager gameLogic;
	[SerializeField] GameObject m_tooltip;
	[SerializeField] Canvas parentCanvas;

	// Use this for initialization
	void Start () {
		m_tooltip.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if (m_tooltip.activeSelf)
        {

            //Output the result into a Vector2
            Vector2 localpoint = Vector2.zero;

            //Using the function for a RectTransform
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out localpoint);

            //Turn the Vector2 into a Vector3 and output the result
            Vector3 point = parentCanvas.transform.TransformPoint(localpoint);
            // The position is set every frame while the tooltip is visible, so it keeps following
            // the pointer.
            m_tooltip.transform.position = point;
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
