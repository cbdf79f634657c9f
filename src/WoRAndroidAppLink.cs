/*
 * Shows a tooltip while the pointer is over this UI element and keeps it under the mouse. Pointer
 * enter and exit toggle the tooltip. While it is active, Update converts the mouse's screen
 * position into a point in the parent canvas, then into world space, to place it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class WoRAndroidAppLink : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]private WheelOfRichesGameManager gameLogic;

    [SerializeField] private GameObject m_tooltip;
    [SerializeField] private Canvas parentCanvas;

    void Start()
    {
        // Hidden at start so it appears only after a pointer enter.
        m_tooltip.SetActive(false);
    }

    void Update()
    {
        if (m_tooltip.activeSelf)
        {
            Vector2 localPosition;

            // Convert mouse position to local position within the canvas
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out localPosition);
            // Convert local position back to global position
            Vector3 globalPosition = parentCanvas.transform.TransformPoint(localPosition);

            // Set tooltip position
            m_tooltip.transform.position = globalPosition;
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
