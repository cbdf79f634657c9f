/*
 * Shows a tooltip while the pointer is over this UI element and hides it when the pointer leaves.
 * While the tooltip is visible, it is moved every frame to follow the mouse inside the parent
 * canvas.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NERMiniTimerAndroid : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private NERGameManagerMiniTimer gameLogic;
    [SerializeField] GameObject m_tooltip;
    [SerializeField] Canvas parentCanvas;

    void Start()
    {
        m_tooltip.SetActive(false);
    }
    private void Update()
    {
        // The position is only recalculated while the tooltip is shown, so hidden frames do no
        // work.
        if (m_tooltip.activeSelf)
        {
            Vector2 localPoint;
            // The screen-space mouse position is mapped into the canvas rectangle's local space,
            // then back to world space.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out localPoint);
            var rect = parentCanvas.transform.TransformPoint(localPoint);
            m_tooltip.transform.position = rect;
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
