/*
 * Tooltip that shows while the pointer hovers this element and hides when the pointer leaves.
 * While it is shown, it tracks the mouse every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SicBoAndroidAppLink : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private SicboBetRegionGameLogic gameLogic;
    [SerializeField]
    private GameObject m_tooltip;
    [SerializeField]
    private Canvas parentCanvas;
    // Start is called before the first frame update
    void Start() => m_tooltip.SetActive(false);

    // Update is called once per frame
    void Update()
    {
        if (m_tooltip.activeSelf)
        {
            Vector2 localPoint;
            // Maps the mouse position into canvas-local coordinates using the canvas camera, then
            // maps it back to world space so the tooltip can be placed there.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out localPoint);
            Vector3 globalMousePos = parentCanvas.transform.TransformPoint(localPoint);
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
