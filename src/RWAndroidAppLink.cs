/*
 * Keeps a tooltip object hidden until the pointer enters this object, then moves it to the pointer
 * each frame until the pointer leaves. Enter and exit only toggle the tooltip's active state, and
 * Update positions it only while it is active.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows a tooltip on the canvas that follows the pointer while it hovers over the app link
/// </summary>
public class RWAndroidAppLink : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    [SerializeField]
    RWGameManager gameLogic = null;

    [SerializeField]
    GameObject m_tooltip = null;

    [SerializeField]
    Canvas parentCanvas = null;

    private void Start()
    {
        m_tooltip.SetActive(false);
    }
  
    void Update()
    {
        if (m_tooltip.activeSelf)
        {
            Vector2 localpoint;
            // Converts the screen mouse position to the canvas's local space using the canvas
            // camera, then back to world space, so the tooltip sits under the cursor.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out localpoint);
            Vector3 target = parentCanvas.transform.TransformPoint(localpoint);

            m_tooltip.transform.position = target;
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
