/*
 * Turns one table cell into a betting target. Its GameObject name is parsed as the bet position,
 * it registers with the scene's game manager at Start, and clicks, right-clicks or hotkeys pass a
 * chain of state checks before the manager is asked to add or remove a bet. Pointer enter and exit
 * show the shared tooltip, and EVEN or ODD regions of type OTHER also light up the matching
 * STRAIGHT regions by sending them enter and exit events. On touch devices a long press switches
 * the next place action into removal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JQKBetRegion : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IBetRegion
{
    /// <summary>
    /// The integer values (NONE 0 up to OTHER 4) are what reach the tooltip and RemoveBet through
    /// the int cast, so reordering the members changes those numbers.
    /// </summary>
    public enum BetType { NONE, STRAIGHT, DOZEN, COLUMN, OTHER };
    /// <summary>
    /// NONE is -1 so that EVEN and ODD get 0 and 1; only these two drive the highlighting in
    /// OnHover.
    /// </summary>
    public enum OtherType { NONE = -1, EVEN, ODD };

    public BetType betType;
    public OtherType otherType = OtherType.NONE;

    public int maxBetLimit;
    public int minBetLimit;
    JQKGameManager gameLogic;
    int nbetpos;
    string betPos;
    /// <summary>
    /// Stays -1 for non-STRAIGHT regions, so both IsEven and IsOdd are false for them.
    /// </summary>
    int oddOrEven = -1;

    public KeyCode KeyToDetect;
    public KeyCode KeyToDetect2;

    // Use this for initialization
    void Awake()
    {
        // Requires an object tagged GameController that carries a JQKGameManager subclass;
        // otherwise gameLogic is null and later calls throw.
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<JQKGameManager>();
        // The object name must be an integer string such as "17"; int.Parse throws on anything
        // else and stops the rest of Awake.
        nbetpos = int.Parse(this.gameObject.name);
        betPos = this.gameObject.name;
        if(betType == BetType.STRAIGHT)
        {
            // Example: the name "17" gives 17 % 2 = 1, so IsOdd is true; "0" gives 0, so IsEven is
            // true, although OnHover skips position 0.
            oddOrEven = nbetpos % 2;
        }
   
    }

    private void Start()
    {
        // Registration happens in Start, after every region's Awake has parsed its name, so the
        // manager already sees BetPosNumber and BetPos set.
        gameLogic.OnBetRegionCreated(this);
    }

    #region IPointerEnterHandler

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The tooltip shows for every region, but the highlight spreads only from OTHER regions
        // whose Button is interactable.
        GlobalToolTip.instance.showToolTip( this,(int)betType, betPos, eventData.position);

        if(betType == JQKBetRegion.BetType.OTHER && this.GetComponent<Button>().IsInteractable())
        {
            OnHover(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        GlobalToolTip.instance.hideToolTip();

        if (betType == JQKBetRegion.BetType.OTHER && this.GetComponent<Button>().IsInteractable())
        {
            OnHover(false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only the right button is handled here; placing a bet goes through OnClick or the hotkeys
        // in Update.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            OnRightClick();
        }
    }


    #endregion

    public double getTotalBetAmount()
    {
        // Any exception from the manager is swallowed and reported as an amount of 0.
        try
        {
            return gameLogic.getTotalBetAmount(this);
        }
        catch
        {
            return 0;
        }
    }

    void OnHover(bool flag)
    {
        // Needs the manager's dictBetRegions to hold a STRAIGHT list, or the lookup throws.
        List<JQKBetRegion> straightList = gameLogic.dictBetRegions[BetType.STRAIGHT];

        switch(otherType)
        {
            case OtherType.EVEN:
                foreach(JQKBetRegion region in straightList)
                {
                    // Position 0 is excluded, so EVEN highlights 2, 4, 6 and so on, but not 0.
                    if(region.BetPosNumber > 0 && region.BetPosNumber %2 == 0)
                    {
                        region.OnMouseHover(flag);
                    }
                }
                break;

            case OtherType.ODD:
                foreach (JQKBetRegion region in straightList)
                {
                    if (region.BetPosNumber > 0 && region.BetPosNumber % 2 == 1)
                    {
                        region.OnMouseHover(flag);
                    }
                }
                break;
        }
        return;
    }

    public void OnMouseHover(bool flag)
    {
        // Executing enter or exit on the target runs every such handler on that object, including
        // this class's OnPointerEnter and OnPointerExit, which also show or hide the shared
        // tooltip.
        PointerEventData pedata = new PointerEventData(EventSystem.current);
        if(flag)
        {
            ExecuteEvents.Execute<IPointerEnterHandler>(this.gameObject, pedata, ExecuteEvents.pointerEnterHandler);
        }
        else
        {
            ExecuteEvents.Execute<IPointerExitHandler>(this.gameObject, pedata, ExecuteEvents.pointerExitHandler);
        }
    }

    public void OnClick()
    {
        PlaceBet();
        // The tooltip is refreshed at the mouse position after the attempt, whether or not the bet
        // was accepted.
        GlobalToolTip.instance.showToolTip( this,(int)betType, betPos, Input.mousePosition);
    }

    void PlaceBet()
    {
        // The checks run in a fixed order and the first failing one wins: a spinning wheel alerts
        // "Please Wait!" even when no chip is selected, and a manager that is not ready fails with
        // no alert.
        if (gameLogic.BIsWheelRotating())
        {
            gameLogic.ShowAlert("Please Wait!");
            return;
        }

        if (!gameLogic.IsReady)
        {
            return;
        }

        if(gameLogic.IsRefreshChips)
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

        if (gameLogic.BetAmt == 0)
        {
            gameLogic.ShowAlert("Please select a Chip before placing bets!");
            return;
        }

        // Remove mode is checked only after the chip check, so with no chip selected a long press
        // still alerts instead of removing.
        if (m_bRemoveBet)                    // For mobile remove bet
        {
            gameLogic.RemoveBet((int)betType, betPos);
            return;
        }
       
        // The table limit blocks only adding; the remove branch above returns before it is
        // reached.
        if(gameLogic.BIsTableMaxBetLimit())
		{
            gameLogic.ShowAlert("Total Max Bet limit reached");
			return;
	    }

        gameLogic.AddSFSBetObject(this);
  
    }

    private void OnRightClick()
    {
        // Uses the same gate sequence as PlaceBet but without the chip and table-limit checks, so
        // removal works with no chip selected or at the limit.
        if (gameLogic.BIsWheelRotating())
        {
            gameLogic.ShowAlert("Please Wait!");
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

    public bool IsEven
    {
        get
        {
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

    #region LongPress on mobile Variables
    /// <summary>
    /// Every region instance tracks the same global first touch, so a long press anywhere puts all
    /// regions into remove mode at once; PlaceBet reads m_bRemoveBet.
    /// </summary>
    bool m_bPressed;
    bool m_bRemoveBet;
    float m_fTimer;
    // Update is called once per frame
    void Update()
    {
        // Only the first touch is tracked. A press held 0.5 s or longer turns on remove mode, and
        // the next touch turns it off.
        if (Input.touchCount > 0)                                      // For mobile remove bet
        {
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                m_bPressed = true;
                m_bRemoveBet = false;
            }

            if (touch.phase == TouchPhase.Ended)
            {
                m_bPressed = false;
                m_fTimer = 0f;
            }

            if (m_bPressed)
            {
                m_fTimer += Time.deltaTime;
                // Example: at 60 frames per second, about 30 frames of holding add up to the 0.5
                // s.
                if (m_fTimer >= 0.5f)
                {
                    m_bRemoveBet = true;
                }

            }

        }
        else if (Input.GetKeyDown(KeyToDetect) || Input.GetKeyDown(KeyToDetect2))
        {
            // Hotkeys are read only when no touch is active, and they are ignored while the
            // manager's IsWindowOpened flag is set.
            if (gameLogic.IsWindowOpened)
                return;

            PlaceBet();
        }
    }
    #endregion
}
