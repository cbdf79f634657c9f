/*
 * Shows a tooltip while the pointer is over this element and keeps it under the mouse every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NERAndroidAppLink : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private ERGameManager gameLogic;
    [SerializeField] private GameObject m_tooltip;
    [SerializeField] private Canvas parentCanvas;
    // Use this for initialization
    void Start()
    {
        m_tooltip.SetActive(false);
    }
    void Update()
    {
        if (m_tooltip.activeSelf)
        {
            Vector2 pos;
            // Converts the mouse screen position into a local point of the canvas rectangle using
            // the canvas camera; TransformPoint then turns it back into a world position for the
            // tooltip.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                parentCanvas.transform as RectTransform,
                Input.mousePosition,
                parentCanvas.worldCamera, // Must use camere here as we have overlay camera
                out pos
            );

            Vector3 pos1 = parentCanvas.transform.TransformPoint(pos);
            m_tooltip.transform.position = pos1;
            return;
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
