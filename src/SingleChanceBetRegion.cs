/*
 * Turns a named UI object into a bet spot on the table: it reads its position number from the
 * object name, registers with the tagged game manager on Start, and passes clicks, right-clicks
 * and keys to the manager's add and remove bet calls. A set of guard checks on manager state runs
 * before any bet change. On touch screens, a press held for half a second turns the next click
 * into a removal. An OTHER region with an even or odd group also highlights the matching straight
 * regions by sending them synthetic pointer events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class SingleChanceBetRegion : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IBetRegion
{
    public enum BetType
    {
        NONE = 0,
        STRAIGHT = 1,
        OTHER = 2
    }
    public BetType betType;
    public int BetTypeNumber
    {
        get
        {
            // The enum value doubles as the numeric type code passed to the manager and tooltip.
            return (int)betType;
        }
    }
    public int maxBetLimit;
    public int minBetLimit;
    public int BetPosNumber
    {
        get
        {
            return nbetpos;
        }
    }
    public string BetPos
    {
        get
        {
            return betPos;
        }
    }
    public KeyCode KeyToDetect;
    public KeyCode KeyToDetect2;
    SingleChanceGameManager gameLogic;
    int nbetpos;
    string betPos;
    bool m_bPressed = false;
    bool m_bRemoveBet = false;
    float m_fTimer = 0.0f;
    bool m_bHoverFromGroup = false;
    public bool IsEven
    {
        get
        {
            // Set only in Awake for STRAIGHT regions, so any other region reports neither even nor
            // odd; position 0 counts as even here.
            return (oddOrEven == 0);
        }
    }
    public bool IsOdd
    {
        get
        {
            return (oddOrEven == 1);
        }
    }

    public OtherType otherType = OtherType.NONE;
    public enum OtherType
    {
        NONE = -1,
        EVEN,
        ODD
    }
    int oddOrEven = -1;
    void Awake()
    {
        // Needs an object tagged GameController with a SingleChanceGameManager, or this throws
        // during Awake.
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<SingleChanceGameManager>();
        // The object name must be a plain integer; any other name makes int.Parse throw.
        nbetpos = int.Parse(gameObject.name);
        betPos = gameObject.name;
        if (betType == BetType.STRAIGHT)
        {
            oddOrEven = nbetpos % 2;
        }
    }
    void Start()
    {
        // Registration waits for Start so every region has run Awake and parsed its position
        // first.
        gameLogic.OnBetRegionCreated(this);
    }

    public double getTotalBetAmount()
    {
        // Reads the amount label nested two children deep; a missing child or a text that is not a
        // number is logged and reported as 0.
        try
        {
            return double.Parse(transform.GetChild(1).gameObject.transform.GetChild(0).GetComponentInChildren<Text>().text);
        }
        catch (Exception e)
        {
            Debug.Log(e);
            return 0.0;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // A hover sent by a group highlight must not open the straight region's own tooltip.
        if (!m_bHoverFromGroup)
            GlobalToolTip.instance.showToolTip(this, (int)betType, betPos, eventData.position);
        Debug.Log(getTotalBetAmount().ToString() + " getTotal amount");
        if (betType == BetType.OTHER && GetComponent<Button>().IsInteractable())
            OnHover(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        GlobalToolTip.instance.hideToolTip();
        Debug.Log("Other Hover");
        if (betType == BetType.OTHER && GetComponent<Button>().IsInteractable())
            OnHover(false);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            OnRightClick();
        }
    }
    void OnHover(bool flag)
    {
        // Throws if the manager has not filled a STRAIGHT list; the EVEN group skips position 0,
        // so hovering even lights 2, 4, 6 but not 0.
        List<SingleChanceBetRegion> regions = gameLogic.dictBetRegions[BetType.STRAIGHT];
        switch (otherType)
        {
            case OtherType.EVEN:
                for (int i = 0; i < regions.Count; i++)
                {
                    if (regions[i].BetPosNumber > 0 && regions[i].BetPosNumber % 2 == 0)
                        regions[i].HoverFromGroup(flag);
                }
                break;
            case OtherType.ODD:
                for (int i = 0; i < regions.Count; i++)
                {
                    if (regions[i].BetPosNumber % 2 == 1)
                        regions[i].HoverFromGroup(flag);
                }
                break;
            default:
                break;
        }
    }
    private void HoverFromGroup(bool flag)
    {
        // The flag is on only while the synchronous synthetic event runs, so OnPointerEnter sees
        // it and skips the tooltip.
        m_bHoverFromGroup = true;
        OnMouseHover(flag);
        m_bHoverFromGroup = false;
    }
    public void OnMouseHover(bool flag)
    {
        // Sends a made-up pointer event to this object, so every enter or exit handler on it runs
        // as if the mouse moved there.
        PointerEventData pointer = new PointerEventData(EventSystem.current);
        if (flag)
        {
            ExecuteEvents.Execute(gameObject, pointer, ExecuteEvents.pointerEnterHandler);
        }
        else
        {
            ExecuteEvents.Execute(gameObject, pointer, ExecuteEvents.pointerExitHandler);
        }
    }
    public void OnClick()
    {
        PlaceBet();
    }
    void PlaceBet()
    {
        // Guards run in a fixed order and the first failing one stops the call; some show an
        // alert, while an unready game returns with no message.
        if (gameLogic.BIsWheelRotating())
        {
            gameLogic.ShowAlert("Please Wait!", true, 1);
            return;
        }
        if (!gameLogic.IsReady)
        {
            return;
        }
        if (gameLogic.IsRefreshChips)
        {
            gameLogic.ShowAlert("Please Accept Refresh Amount");
            return;
        }
        if (!gameLogic.BetAcceptFlag)
        {
            gameLogic.ShowAlert("No More Play Please");
            return;
        }
        if (gameLogic.IsRebet)
        {
            gameLogic.ShowAlert("Please click on Prev button");
            return;
        }
        if (gameLogic.BetAmt == 0)
        {
            gameLogic.ShowAlert("Please select a Chip before placing bets!");
            return;
        }
        // A long press removes rather than adds, and is checked before the table limit so bets can
        // still be taken off once the limit is reached.
        if (m_bRemoveBet)
        {
            gameLogic.RemoveBet((int)betType, betPos);
            return;
        }
        if (gameLogic.BIsTableMaxBetLimit())
        {
            gameLogic.ShowAlert("Total Max Bet limit reached");
            return;
        }
        gameLogic.AddSFSBetObject(this);
        // Tooltip is shown again after the add so it can display the new amount.
        GlobalToolTip.instance.showToolTip(this, (int)betType, betPos, Input.mousePosition);
    }
    void OnRightClick()
    {
        // Same guards as PlaceBet, minus the chip and table limit checks, since removal needs
        // neither.
        if (gameLogic.BIsWheelRotating())
        {
            gameLogic.ShowAlert("Please Wait!", true, 1);
            return;
        }
        if (!gameLogic.IsReady)
        {
            return;
        }
        if (gameLogic.IsRefreshChips)
        {
            gameLogic.ShowAlert("Please Accept Refresh Amount");
            return;
        }
        if (!gameLogic.BetAcceptFlag)
        {
            gameLogic.ShowAlert("No More Play Please");
            return;
        }
        if (gameLogic.IsRebet)
        {
            gameLogic.ShowAlert("Please click on Rebet button");
            return;
        }

        gameLogic.RemoveBet((int)betType, betPos);
    }
    void Update()
    {
        // Input is global, so every region tracks the same first touch, not only touches on
        // itself.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                m_bPressed = true;
                // The removal flag clears only when a new touch starts, so it still holds after
                // release when the click arrives.
                m_bRemoveBet = false;
            }


            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                m_bPressed = false;
                m_fTimer = 0.0f;
            }
            if (m_bPressed)
            {
                // Example: at 60 frames per second, about 30 held frames pass 0.5 seconds and set
                // the removal flag.
                m_fTimer += Time.deltaTime;
                if (m_fTimer >= 0.5f)
                {
                    m_bRemoveBet = true;
                }
            }
        }
        else
        {
            // Keyboard betting works only without touches, and is blocked while a window is open.
            if (Input.GetKeyDown(KeyToDetect) || Input.GetKeyDown(KeyToDetect2))
            {
                if (!gameLogic.IsWindowOpened)
                {
                    PlaceBet();
                }
            }
        }
    }

}
