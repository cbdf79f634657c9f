/*
 * Represents one clickable area of the roulette table. It registers itself with the scene's game
 * manager and turns clicks, right clicks, key presses and touch holds into requests to place or
 * remove a bet. Its position number comes from the GameObject's name, and straight regions derive
 * odd or even from that number. Hovering an even or odd region replays pointer enter and exit on
 * the matching straight regions. Each request must pass the manager's state checks first, and a
 * touch held for half a second switches placement into removal.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// Responsible for placing bets on the table. There are numerous of these objects on table.
/// </summary>
public class RWBetRegion : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,IPointerClickHandler,IBetRegion
{
    /// <summary>
    /// Bet type on the region
    /// </summary>
    public enum BetType { NONE, STRAIGHT, OTHER };

    /// <summary>
    /// Other bettype like EVEN, ODD
    /// </summary>
    public enum OtherType { NONE = -1, EVEN, ODD };

    /// <summary>
    /// Bet type of this region
    /// </summary>
    public BetType betType;

    public int maxBetLimit;
    public int minBetLimit;

    public KeyCode KeyToDetect;
    public KeyCode KeyToDetect2;

    RWGameManager gameLogic = null;
    int nbetpos;
    string betPos;

    /// <summary>
    /// Other bet type value ex. EVEN or ODD
    /// </summary>
    public OtherType otherType = OtherType.NONE;

    /// <summary>
    /// Set in Awake for straight regions only, as the position number modulo 2. For example, region
    /// 17 gives 1 and IsOdd is true, while a negative name gives -1 and neither IsEven nor IsOdd
    /// holds.
    /// </summary>
    int oddOrEven = -1; // 0 - Even 1 - Odd and -1 - NotApplicable

    #region PublicMethods
    /// <summary>
    /// Gets bet type integer value
    /// </summary>
    public int BetTypeNumber { get { return (int)betType; } }

    /// <summary>
    /// Gets Bet Position integer value
    /// </summary>
    public int BetPosNumber { get { return nbetpos; } }

    /// <summary>
    /// Gets Bet Position string value
    /// </summary>
    public string BetPos { get { return betPos; } }

    public bool IsEven { get { return oddOrEven == 0; } }

    public bool IsOdd { get { return oddOrEven == 1; } }

    /// <summary>
    /// Gets total bet amount
    /// </summary>
    /// <returns></returns>
    public double getTotalBetAmount()
    {
        try
        {
            // Reads the amount from the first Text under the first child of the second child. Any
            // failure, such as a missing child or a label that isn't a number, is logged and
            // yields 0; a label of 25 returns 25.0.
            return double.Parse(transform.GetChild(1).gameObject.transform.GetChild(0).GetComponentInChildren<Text>().text);
        }
        catch
        {
            Debug.Log("No Chips Placed");
            return 0;
        }
    }

    #endregion

    #region UnityMethods

    void Awake()
    {
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<RWGameManager>();
        // Every region's GameObject name must parse as an integer, including even and odd regions,
        // or int.Parse throws here.
        nbetpos = int.Parse(this.gameObject.name);
        betPos = this.gameObject.name;
        if (betType == BetType.STRAIGHT)
        {
            oddOrEven = nbetpos % 2;
        }
    }

    void Start()
    {
        // Registration happens in Start, so the manager reference and position found in Awake are
        // already set when the manager receives this region.
        gameLogic.OnBetRegionCreated(this);
    }

    #endregion

    public void OnPointerEnter(PointerEventData eventData)
    {
        GlobalToolTip.instance.showToolTip(this, (int)betType, betPos, eventData.position);
        // Only even and odd regions spread the hover, and only while their Button accepts input.
        if (betType == BetType.OTHER && GetComponent<Button>().IsInteractable())
        {
            OnHover(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        GlobalToolTip.instance.hideToolTip();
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

    private void OnHover(bool flag)
    {
        List<RWBetRegion> listStraightBets = gameLogic.dictBetRegions[BetType.STRAIGHT];
        switch (otherType)
        {
            case OtherType.EVEN:
                {
                    foreach (var bets in listStraightBets)
                    {
                        // Position 0 is left out of the even set even though 0 modulo 2 is 0.
                        if (bets.BetPosNumber > 0 && bets.BetPosNumber % 2 == 0)
                            bets.OnMouseHover(flag);
                    }
                }
                break;
            case OtherType.ODD:
                {
                    foreach (var bets in listStraightBets)
                    {
                        if ((bets.BetPosNumber % 2) == 1)
                            bets.OnMouseHover(flag);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Mouse is hovering over the RWBetRegion
    /// </summary>
    public void OnMouseHover(bool flag)
    {
        // A fresh event carries default data, so the target gets no real pointer position. Execute
        // runs every matching handler on that GameObject, including this class's enter or exit
        // method and any Button hover visual.
        PointerEventData ped = new PointerEventData(EventSystem.current);
        if (flag)
        {
            ExecuteEvents.Execute<IPointerEnterHandler>(gameObject, ped, ExecuteEvents.pointerEnterHandler);
        }
        else
        {
            ExecuteEvents.Execute<IPointerExitHandler>(gameObject, ped, ExecuteEvents.pointerExitHandler);
        }
    }

    /// <summary>
    /// On left click of the mouse, this function is called. PlaceBet method gets executed
    /// </summary>
    public void OnClick()
    {
        PlaceBet();
        GlobalToolTip.instance.showToolTip(this, (int)betType, betPos, Input.mousePosition);
    }

    /// <summary>
    /// If conditions are met, bet is accepted or else error prompt is displayed.
    /// </summary>
    private void PlaceBet()
    {
        // The checks run in this order, and the first failing one stops the request; only the
        // not-ready case returns without an alert. Because the chip check comes before removal
        // mode, a long-press removal still needs a chip selected, and removal skips the table
        // limit check.
        if (gameLogic.BIsWheelRotating())
        {
            gameLogic.ShowAlert("Please Wait!");
            return;
        }
        if (!gameLogic.IsReady)
            return;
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
        if (gameLogic.BetAmt == 0)
        {
            gameLogic.ShowAlert("Please select a Chip before placing bets!");
            return;
        }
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
    }

    void OnRightClick()
    {
        // Uses the same state gates as PlaceBet but skips the chip and limit checks, so a right
        // click can remove a bet even when no chip is chosen.
        if (gameLogic.BIsWheelRotating())
        {
            gameLogic.ShowAlert("Please Wait!");
            return;
        }
        if (!gameLogic.IsReady)
            return;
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

    private bool m_bPressed;
    private bool m_bRemoveBet;
    private float m_fTimer;

    void Update()
    {
        // Touch state comes from global input, not from a touch on this region, so every region
        // runs its own hold timer during any touch. Key shortcuts are ignored while a finger is
        // down.
        if (Input.touchCount > 0)
        {
            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                m_bPressed = true;
                m_bRemoveBet = false;
            }
            // Release clears the timer and the next touch removal mode, so the next tap places a
            // bet unless held again.
            if (touch.phase == TouchPhase.Ended)
            {
                m_bPressed = false;
                m_fTimer = 0.0f;
            }

            if (!m_bPressed)
                return;

            m_fTimer += Time.deltaTime;
            // After 0.5 seconds of holding, roughly 30 frames at 60 fps, the next PlaceBet on this
            // region removes instead of adding. The flag stays set until the next touch begins.
            if (m_fTimer >= 0.5f)
            {
                m_bRemoveBet = true;
            }
        }
        else
        {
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
