/*
 * Makes one roulette table area a clickable bet spot that forwards its bet type, its name as the
 * position and its limits to ERGameLogic. OnClick runs a chain of guards, each showing a message
 * or returning early, before it either adds a bet or removes one. A touch held for half a second,
 * tracked in Update, arms removal, so the click that follows removes instead of adds. RCRemoveBet
 * is a removal-only entry with its own guards. Hovering shows and hides the logic's tooltip for
 * this spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ERAllBets : MonoBehaviour, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler {
    /// <summary>
    /// Members are cast to int when passed to the game logic, so their order is part of what the
    /// logic receives.
    /// </summary>
    public enum BetType {
        OTHER,
        STRAIGHT,
        SPLIT,
        STREET,
        CORNER,
        ZERO,
        LINE,
        DOZEN,
        COLUMN,
        COLORUP
    }
    public BetType betType;

    public int maxBetLimit;
    public int minBetLimit;
    private ERGameLogic gameLogic;

    /// <summary>
    /// The GameObject name serves as the bet position identifier sent with every add, remove and
    /// tooltip call.
    /// </summary>
    private string betPos;

    public Collider thisCollider;

    public bool bIsRed = true;
    private bool m_bPressed;
    private bool m_bRemoveBet;
    private float m_fTimer;

    private void Awake()
    {
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<ERGameLogic>();
    }

    private void Start()
    {
        betPos = gameObject.name;
        // A threshold of 1.0 lets only fully opaque pixels of the image receive clicks, so
        // transparent corners of overlapping spots don't steal input.
        GetComponent<Image>().alphaHitTestMinimumThreshold = 1.0f;
    }

    private void OnMouseDown()
    {
        
    }

    public void OnClick()
    {
        if (gameLogic.autowaittime == true)
        {
            return;
        }

        if (gameLogic.isWheelRotating ==true)
        {
            gameLogic.ShowTweenLabel("Please wait");
            return;
        }

        if (gameLogic.isRefreshChips == true)
        {
            gameLogic.ShowTweenLabel("Accept Refresh Amount");
            return;
        }

        // An active rebet button means the last round's bets are replayed first, before this
        // click's own bet is placed.
        if (gameLogic.rebetButton.active)
        {
            gameLogic.Rebet();
            gameLogic.ClearAllBet();
        }

        // This only warns; it does not return, so later checks still run.
        if (gameLogic.getDBalance() <= 0)
        {
            gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
        }

        if (gameLogic.BetAmt() == 0)
        {
            gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
            return;
        }

        // Set by a long press in Update. Ending the touch does not clear it, so the click at
        // release performs a removal.
        if (m_bRemoveBet)
        {
            gameLogic.RemoveBet((int)betType, betPos);
            return;
        }

        if (gameLogic.BIsWheelRotating() || gameLogic.BIsTableMaxBetLimit())
        {
            return;
        }

        // Reached only when no guard returned. The position and limits let the logic place the
        // chip and enforce per-spot bet bounds.
        gameLogic.AddSFSBetObject((int)betType, betPos, transform.position, minBetLimit, maxBetLimit);
    }

    public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        gameLogic.showToolTip((int)betType, betPos, transform.position);
    }

    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        gameLogic.hideToolTip();
    }

    /// <summary>
    /// Only the first touch is tracked; holding it for 0.5 seconds arms removal, releasing resets
    /// the timer, and the next touch clears the removal flag.
    /// </summary>
    private void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                m_bPressed = true;
                m_bRemoveBet = false;
            }

            if (t.phase == TouchPhase.Ended)
            {
                m_bPressed = false;
                m_fTimer = 0;
            }

            if (m_bPressed)
            {
                m_fTimer += Time.deltaTime;
                if (m_fTimer >= 0.5f)
                {
                    // For example, at 60 frames per second about 30 frames of holding arm removal.
                    // Only the next Began clears the flag.
                    m_bRemoveBet = true;
                }
            }
        }
    }

    private IEnumerator TurnOffCollider()
    {
        yield return new WaitForSeconds(1.0f);

        thisCollider.enabled = false;
    }

    [ContextMenu("ChangeLabel")]
    void ChangeLabel()
    {
        transform.GetComponentInChildren<Text>().text = gameObject.name;
    }

    /// <summary>
    /// Unlike OnClick, an active rebet button blocks here with a prompt instead of replaying, and
    /// removal does not need a long press.
    /// </summary>
    public void RCRemoveBet()
    {
        if (gameLogic.autowaittime == true)
        {
            return;
        }

        if (gameLogic.isWheelRotating == true)
        {
            gameLogic.ShowTweenLabel("Please wait");
            return;
        }
        if (gameLogic.isRefreshChips == true)
        {
            gameLogic.ShowTweenLabel("Accept Refresh Amount");
            return;
        }

        if (gameLogic.rebetButton.active)
        {
            gameLogic.ShowTweenLabel("Please Click on Replay button");
            return;
        }

        if (gameLogic.getDBalance() <= 0)
        {
            gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
        }

        if (gameLogic.BetAmt() == 0)
        {
            gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
            return;
        }

        gameLogic.RemoveBet((int)betType, betPos);
    }
}
