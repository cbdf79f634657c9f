/*
 * Turns one spot on the table into a betting region. It takes its position from its GameObject
 * name and registers itself with the scene's LCGameManager. It then turns clicks, bound key
 * presses, right clicks and long touches into bet placement or removal on that manager. Before
 * changing any bet, PlaceBet and OnRightClick check the manager's state in a fixed order. EVEN and
 * ODD side bets highlight the matching straight regions by replaying pointer events on them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

public class LCBetRegion : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public BetType betType;
    public int maxBetLimit;
    public int minBetLimit;
    public OtherType otherType = OtherType.NONE;
    public KeyCode KeyToDetect;
    public KeyCode KeyToDetect2;
    /// <summary>
    /// Set only for STRAIGHT regions in Awake; every other region keeps -1, so both IsEven and
    /// IsOdd stay false for it.
    /// </summary>
    int oddOrEven = -1; //odd = 1, even = 0;

    /// <summary>
    /// Exposes the enum as its underlying int: NONE 0, STRAIGHT 1, OTHER 2.
    /// </summary>
    public int BetTypeNumber
    {
        get
        {
            return (int)betType;
        }
    }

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

    public bool IsEven { get { return oddOrEven == 0; } }
    public bool IsOdd { get { return oddOrEven == 1; } }

    public LCGameManager gameLogic;    //! Game logic class 

    private int nbetpos;
    private string betPos;

    /// <summary>
    /// Touch state driven by Update: pressed while a touch is down, and the hold time since it
    /// began.
    /// </summary>
    private bool m_bPressed = false;
    /// <summary>
    /// Once set by a long hold, the next PlaceBet removes this region's bet instead of adding one.
    /// </summary>
    private bool m_bRemoveBet = false;
    private float m_fTimer = 0.0f;

    void Awake()
	{

        // Requires an object tagged GameController that carries an LCGameManager subclass, or
        // later calls throw.
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<LCGameManager>();

        // The GameObject name must be a plain integer such as "17", or int.Parse throws a
        // FormatException and the region never initialises.
        nbetpos = int.Parse(gameObject.name);
        betPos = gameObject.name;

        if (betType == BetType.STRAIGHT)
        {
            // For example, name "7" gives 1 (odd) and "0" gives 0, so position 0 counts as even
            // here.
            oddOrEven = nbetpos % 2;
        }
    }

    void Start()
    {
        // Registration waits for Start, so gameLogic is already set in Awake before the manager
        // receives this region.
        gameLogic.OnBetRegionCreated(this);
    }

    public void OnPointerEnter(PointerEventData eventData)   //! Response to the hovering 
	{
        // Only OTHER regions react to hover, and only while their Button is interactable; such a
        // region must have a Button component.
        if(betType == BetType.OTHER && GetComponent<Button>().IsInteractable())
        {
            OnHover(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)   //! Response to the hovering 
	{ 
        if (betType == BetType.OTHER && GetComponent<Button>().IsInteractable())
        {
            OnHover(false);
        }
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
        // Reads the manager's STRAIGHT list; this key must exist in dictBetRegions when the
        // pointer first moves over a side bet.
        List<LCBetRegion> list = gameLogic.dictBetRegions[BetType.STRAIGHT];
        switch(otherType)
        {
            case OtherType.EVEN:
                {
                    foreach(LCBetRegion betRegion in list)
                    {
                        // Position 0 is skipped, so the even highlight covers 2, 4, 6 and so on
                        // but never 0.
                        if(betRegion.BetPosNumber > 0 && betRegion.BetPosNumber % 2 == 0)
                        {
                            betRegion.OnMouseHover(flag);
                        }
                    }
                    break;
                }

            case OtherType.ODD:
                {
                    foreach (LCBetRegion betRegion in list)
                    {
                        if (betRegion.BetPosNumber % 2 == 1)
                        {
                            betRegion.OnMouseHover(flag);
                        }
                    }
                    break;
                }        
        }
        
    }

    public void OnMouseHover(bool flag)
    {
        // Sends a fresh pointer event through the EventSystem so other handlers on that object
        // react as if hovered; this class's own enter and exit handlers ignore it because the
        // target is a STRAIGHT region.
        PointerEventData pointer = new PointerEventData(EventSystem.current);
        if(flag)
        {
            ExecuteEvents.Execute(this.gameObject, pointer, ExecuteEvents.pointerEnterHandler);
        }
        else
        {
            ExecuteEvents.Execute(this.gameObject, pointer, ExecuteEvents.pointerExitHandler);
        }
        
    }

    /// <summary>
    /// Public entry point; it runs the same checks as a key press.
    /// </summary>
    public void OnClick()   //! Response to the mouse click
	{
        PlaceBet();
    }

    void PlaceBet()
    {
        // Checks run in this order and the first failing one wins: wheel spinning, manager not
        // ready (no alert), refresh pending, bets closed, rebet active, no chip selected.
        if (gameLogic.BIsWheelRotating())
        {
            gameLogic.ShowAlert("Please Wait!", true);
            return;
        }

        if (!gameLogic.IsReady)
        {
            return;
        }

        if (gameLogic.IsRefreshChips == true)
        {
            gameLogic.ShowAlert("Please Accept Refresh Amount", true);
            return;
        }

        if (!gameLogic.BetAcceptFlag)
        {
            gameLogic.ShowAlert("No More Play Please", true);
            return;
        }

        if(gameLogic.IsRebet)
        {
            gameLogic.ShowAlert("Please click on Rebet button", true);
            return;
        }

        if (gameLogic.BetAmt == 0.0)
        {
            gameLogic.ShowAlert("Please select a Chip before placing bets!", true);
            return;
        }

        // Removal comes after the chip check but before the table-limit check, so a bet can still
        // be removed at the limit once a chip is chosen.
        if(m_bRemoveBet)
        {
            gameLogic.RemoveBet((int)betType, betPos);
            return;
        }

        if (gameLogic.BIsTableMaxBetLimit())
        {
            gameLogic.ShowAlert("Total Max Bet limit reached", true);
            return;
        }

        gameLogic.AddSFSBetObject(this);
    }

    /// <summary>
    /// Same gate as PlaceBet except there is no chip check, because removing a bet needs no chip
    /// amount.
    /// </summary>
    void OnRightClick()
    {
        if (gameLogic.BIsWheelRotating())
        {
            gameLogic.ShowAlert("Please Wait!", true);
            return;
        }

        if (!gameLogic.IsReady)
        {
            return;
        }

        if (gameLogic.IsRefreshChips == true)
        {
            gameLogic.ShowAlert("Please Accept Refresh Amount", true);
            return;
        }

        if (!gameLogic.BetAcceptFlag)
        {
            gameLogic.ShowAlert("No More Play Please", true);
            return;
        }

        if (gameLogic.IsRebet)
        {
            gameLogic.ShowAlert("Please click on Rebet button", true);
            return;
        }

        gameLogic.RemoveBet((int)betType, betPos);
    }

    void Update()
    {
        // Only the first touch is tracked; each region runs its own Update, so a long hold
        // anywhere puts every region into removal mode.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if(touch.phase == TouchPhase.Began)
            {
                m_bPressed = true;
                // A new touch clears removal mode, so it lasts only until the finger goes down
                // again.
                m_bRemoveBet = false;
            }

            if (touch.phase == TouchPhase.Ended)
            {
                m_bPressed = false;
                // Releasing resets the timer, so each hold is timed from zero.
                m_fTimer = 0.0f;
            }

            if(m_bPressed)
            {
                m_fTimer += Time.deltaTime;
                // Holding for 0.5 s or more switches the next tap into removal until the next
                // touch begins.
                if(m_fTimer >= 0.5f)
                {
                    m_bRemoveBet = true;
                }
            }
        }
        else
        {
            // Keys are read only when no touch is active, and are ignored while a rules or history
            // window is open.
            if (Input.GetKeyDown(KeyToDetect) || Input.GetKeyDown(KeyToDetect2))
            {
                if(!gameLogic.IsWindowOpened)
                    PlaceBet();
            }
        }
    }

    /// <summary>
    /// Used as the key of dictBetRegions and sent as an int with each bet.
    /// </summary>
    public enum BetType
    {
        NONE,
        STRAIGHT,
        OTHER
    }

    /// <summary>
    /// NONE is -1 so that EVEN and ODD take 0 and 1, matching the remainder of a position divided
    /// by 2.
    /// </summary>
    public enum OtherType
    {
        NONE = -1,
        EVEN,
        ODD
    }
}
