/*
 * Highlights a UI button on hover and press, and for the EVEN, ODD, RED and BLACK buttons also
 * lights the matching numbers on the straight-bet grid. Pointer enter and exit first check that
 * the attached Button is interactable. They then swap sourceImage between hoverColor and
 * normalColor and pass btnType to ButtonProperty. ButtonProperty turns the button type into two
 * HoverImageScript.NumType names. HoverNumberTypes walks the children of the straight-bet object
 * and calls HoverEnter or HoverExit on every child whose numType matches either name.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class ButtonScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler {

#pragma warning disable 0649
    [SerializeField]
    ButtonType btnType;
#pragma warning restore 0649

    /// <summary>
    /// NONE skips the number highlighting entirely; each of the other four maps to two NumType
    /// values in ButtonProperty.
    /// </summary>
    enum ButtonType
    {
        NONE,
        EVEN,
        RED,
        BLACK,
        ODD
    }

    public Image sourceImage;
    public Color normalColor;
    public Color hoverColor;
    public Color pressedColor;

    HoverImageScript nTypeScript;
    GameObject straightBet;

	// Use this for initialization
	void Start () {
        if (sourceImage != null)
        {
            // The inspector value of normalColor is replaced by the image's starting colour, so
            // leaving the button restores whatever the image showed at start.
            normalColor = sourceImage.color;
        }
        // The object named "1-Straight-Bets_sprite" must exist, or HoverNumberTypes throws when a typed
        // button is hovered.
        straightBet = GameObject.Find("1-Straight-Bets_sprite");
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (IsInteracrable())
        {
            if (sourceImage != null)
            {
                sourceImage.color = hoverColor;   
            }
            if (btnType != ButtonType.NONE)
            {
                ButtonProperty(btnType, true);
            }
            
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (IsInteracrable())
        {
            if (sourceImage != null)
            {
                sourceImage.color = normalColor;
            }
            if (btnType != ButtonType.NONE)
            {
                ButtonProperty(btnType, false);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (IsInteracrable())
        {
            if (sourceImage != null)
            {
                // The pressed colour stays until the pointer leaves, when OnPointerExit puts
                // normalColor back.
                sourceImage.color = pressedColor;
            }
        }
    }

    bool IsInteracrable()
    {
        // Needs a Button component on this same GameObject; without one GetComponent returns null
        // and every pointer handler throws.
        return GetComponent<Button>().IsInteractable();
    }

    void ButtonProperty(ButtonType btnType, bool flag)
    {
        string s1, s2;
        // Each case names the two colour and parity combinations that make up the bet. For
        // example, RED lights children whose numType is EVEN_RED or ODD_RED, and BLACK lights
        // ODD_BLACK or EVEN_BLACK.
        switch(btnType)
        {
            case ButtonType.EVEN:
                s1 = HoverImageScript.NumType.EVEN_BLACK.ToString();
                s2 = HoverImageScript.NumType.EVEN_RED.ToString();
                HoverNumberTypes(s1, s2, flag);
                break;
            case ButtonType.ODD:
                s1 = HoverImageScript.NumType.ODD_BLACK.ToString();
                s2 = HoverImageScript.NumType.ODD_RED.ToString();
                HoverNumberTypes(s1, s2, flag);
                break;
            case ButtonType.RED:
                s1 = HoverImageScript.NumType.EVEN_RED.ToString();
                s2 = HoverImageScript.NumType.ODD_RED.ToString();
                HoverNumberTypes(s1, s2, flag);
                break;
            case ButtonType.BLACK:
                s1 = HoverImageScript.NumType.ODD_BLACK.ToString();
                s2 = HoverImageScript.NumType.EVEN_BLACK.ToString();
                HoverNumberTypes(s1, s2, flag);
                break;
            default:
                break;
        }
    }

    void HoverNumberTypes(string str1, string str2, bool flag)
    {
        for (int i = 0; i < straightBet.transform.childCount; i++)
        {
            if (straightBet.transform.GetChild(i).GetComponent<HoverImageScript>() != null)
            {
                // Matching is by the enum member's name string, so s1 and s2 only match when
                // produced with ToString on the same NumType enum; children without a
                // HoverImageScript are skipped.
                if (straightBet.transform.GetChild(i).GetComponent<HoverImageScript>().numType.ToString() == str1 ||
                   straightBet.transform.GetChild(i).GetComponent<HoverImageScript>().numType.ToString() == str2)
                {
                    // A true flag comes from OnPointerEnter and a false one from OnPointerExit, so
                    // the same pair of names is lit on enter and cleared on exit.
                    if (flag)
                    {
                        straightBet.transform.GetChild(i).GetComponent<HoverImageScript>().HoverEnter();
                    }
                    else
                    {
                        straightBet.transform.GetChild(i).GetComponent<HoverImageScript>().HoverExit();
                    }
                }
            }
        }
    }

    void Update()
    {
        int count = Input.touchCount;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        
    }
}
