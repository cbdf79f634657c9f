/*
 * Shows a tooltip while the pointer is over this UI element and makes it follow the mouse each
 * frame, then hides it on exit or at Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RBAndroidAppLink : MonoBehaviour , IPointerEnterHandler, IPointerExitHandler
{
    #region privateSerializables
    [SerializeField]
    RBGameManager gameLogic;
    [SerializeField]
    private GameObject m_tooltip = null;
    [SerializeField]
    private Canvas parentCanvas;
    #endregion
    void Start()
    {
        m_tooltip.SetActive(false);
    }

    private void Update()
    {
        if (m_tooltip.activeSelf)
        {
            Vector2 movePos;
            // The mouse's screen point is turned into a point local to the canvas, using the
            // canvas camera. TransformPoint then turns it back into world space, so the tooltip's
            // world position matches the cursor under any canvas mode.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                parentCanvas.transform as RectTransform,
                Input.mousePosition,
                parentCanvas.worldCamera,
                out movePos);
            Vector3 globalMousePos = parentCanvas.transform.TransformPoint(movePos);
            m_tooltip.transform.position = globalMousePos;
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
