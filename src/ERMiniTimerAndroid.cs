/*
 * Shows a tooltip while the pointer is over this object and keeps it under the mouse. Update
 * converts Input.mousePosition into the parent canvas's local space using the canvas camera, then
 * back to world space, so the tooltip sits on the cursor in the canvas's own plane.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ERMiniTimerAndroid : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
#pragma warning disable 0649
    [SerializeField]
    private ERGameManagerMiniTimer gameLogic;
    [SerializeField]
    private GameObject m_tooltip;
    [SerializeField]
    private Canvas parentCanvas;
#pragma warning restore 0649

    // Use this for initialization
    void Start()
    {
        // Hidden at start so it appears only after the first pointer enter.
        m_tooltip.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (m_tooltip.activeSelf)
        {
            Vector2 localPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out localPos);
            Vector3 worldPos = parentCanvas.transform.TransformPoint(localPos);
            m_tooltip.transform.position = worldPos;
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
