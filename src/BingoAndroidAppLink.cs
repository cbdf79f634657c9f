/*
 * Shows a tooltip while the pointer is over this UI element and keeps it under the mouse. Pointer
 * enter and exit toggle the tooltip's active state; while it is active, Update turns the mouse's
 * screen point into a point local to the canvas, then into world space, and moves the tooltip
 * there.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class BingoAndroidAppLink : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private BingoGameManager gameLogic;

    [SerializeField]
    private GameObject m_tooltip;
    [SerializeField]
    private Canvas parentCanvas;

    /// <summary>
    /// Hidden at start so it shows only after the first pointer enter.
    /// </summary>
    private void Start()
    {
        m_tooltip.SetActive(false);
    }

    private void Update()
    {
        if (m_tooltip.activeSelf)
        {
            Vector2 position = new Vector2();
            // parentCanvas.worldCamera is the camera used for this conversion.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out position);
            Vector3 tooltipPosition = parentCanvas.transform.TransformPoint(position);

            m_tooltip.transform.position = tooltipPosition;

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
