/*
 * Shows a tooltip while the pointer is over this UI element. Update moves it to the mouse each
 * frame by turning the screen point into the canvas's local space and then back to world space, so
 * it also tracks under a camera-space canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Requests;
using UnityEngine.EventSystems;



public class DiceTwisterAndroidAppLink : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    [SerializeField]
    private BetRegionGameLogic gameLogic;

    [SerializeField]
    private GameObject m_tooltip;

    [SerializeField]
    private Canvas parentCanvas;


    void Start()
    {

        m_tooltip.SetActive(false);


    }
    void Update()
    {

        if (m_tooltip.activeSelf)
        {
            Vector2 movePos;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, Input.mousePosition, parentCanvas.worldCamera, out movePos);

            Vector3 pos = parentCanvas.transform.TransformPoint(movePos);
            m_tooltip.transform.position = pos;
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
