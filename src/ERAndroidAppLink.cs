/*
 * Shows a tooltip while the pointer is over this UI element and keeps it under the mouse each
 * frame. The pointer handlers toggle the tooltip. Update converts the mouse position through the
 * parent canvas's rectangle and camera into a world position for it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ERAndroidAppLink : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    [SerializeField]
    private ERGameManager gameLogic;

    [SerializeField]
    private GameObject m_tooltip;

    [SerializeField]
    private Canvas parentCanvas;

    private void Start()
    {
        // Starts hidden, so only a pointer enter makes it visible.
        m_tooltip.SetActive(false);
    }

    private void Update()
    {
        // Repositioning runs only while visible, so a hidden tooltip costs just this check.
        if(m_tooltip.activeSelf)
        {
            // Convert the screenpoint to ui rectangle local point
            Vector2 localpoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform,
                                                                        Input.mousePosition, parentCanvas.worldCamera,
                                                                        out localpoint);
            // Convert the local point to world point
            Vector3 pos = parentCanvas.transform.TransformPoint(localpoint);

            // Set as new pos
            m_tooltip.transform.position = pos;
        }
    }

    public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        m_tooltip.SetActive(true);
    }

    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        m_tooltip.SetActive(false);
    }
}
