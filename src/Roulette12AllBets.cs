/*
 * Handles one betting spot on the roulette table. On a click it runs a chain of guards against the
 * shared game-logic controller, then removes or adds a bet identified by this spot's bet type and
 * GameObject name. The controller is found by tag in Awake, and the name and collider are cached
 * in Start. Update tracks a touch hold so that a press of half a second switches later clicks to
 * removal. RCRemoveBet offers the same removal for a right click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Roulette12AllBets : MonoBehaviour
{
    /// <summary>
    /// The order matters because values are cast to int for the controller: OTHER is 0, STRAIGHT is
    /// 1, and so on up to COLORUP at 9.
    /// </summary>
    public enum BetType
    {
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

    /// <summary>
    /// These are passed through to AddSFSBetObject with each add, and this class does not check
    /// them itself.
    /// </summary>
    public int maxBetLimit;
    public int minBetLimit;

    Roulette12GameLogic gameLogic;
    public bool bIsRed = true;

    /// <summary>
    /// The bet key sent to the controller, taken from the GameObject name in Start.
    /// </summary>
    string betPos;

    void Awake()
    {
         // Needs an object tagged GameController that carries Roulette12GameLogic; without one,
         // GetComponent is called on null and throws.
         GameObject gamelogic = GameObject.FindGameObjectWithTag("GameController");

        gameLogic = gamelogic.GetComponent<Roulette12GameLogic>();
    }

    void Start()
    {
        betPos = name;

        thisCollider = GetComponent<Collider>();
    }

    public Collider thisCollider;
    
    /// <summary>
    /// Guards run in order: wheel spinning, pending refresh, visible rebet button, then no chip
    /// selected. Each shows a message and stops.
    /// </summary>
    public void OnClick ()
    {
        if (gameLogic.isWheelRotating)
        {
            gameLogic.ShowTweenLabel("Please wait");

            return;
        }

        if(gameLogic.isRefreshChips)
        {
            gameLogic.ShowTweenLabel("Accept Refresh Amount");

            return;
        }
        if(gameLogic.rebetButton.active)
        {
            gameLogic.ShowTweenLabel("Please Click on Rebet button");

            return;
        }

        // There is no return here, so a non-positive balance only shows the message and a click
        // with a chip selected still reaches the add or remove path.
        if (gameLogic.getDBalance() <= 0)
        {
            gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
        }
         if (gameLogic.BetAmt() == 0)
        {
            gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");

            return;
        }
      

        // A long touch (see Update) turns this click into a removal and skips the rotation and
        // table-limit checks below.
        if (m_bRemoveBet)
        {
            gameLogic.RemoveBet((int)betType, betPos);

            return;
        }
        //this will check if ball is spinning.
        if (gameLogic.BIsWheelRotating())
        {
            return;
        }
        // Stops without a message when the controller reports that the table limit has been
        // reached.
        if (gameLogic.BIsTableMaxBetLimit())
        {
            return;
        }
        //else add bet on the table.
        
        gameLogic.AddSFSBetObject((int)betType, betPos, transform.position, ref thisCollider, minBetLimit, maxBetLimit);
    }

    /// <summary>
    /// Hold state shared by Update and OnClick; m_bRemoveBet stays true after release until a new
    /// touch begins.
    /// </summary>
    bool m_bPressed = false;
    float m_fTimer = 0f;
    bool m_bRemoveBet = false;

    void Update()
    {
        // Only the first touch is tracked.
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                m_bPressed = true;
                m_bRemoveBet = false;
            }
            // Ending the touch stops the hold, and the next touch clears it, so a tap adds a bet again.
            if (t.phase == TouchPhase.Ended)
            {
                m_bPressed = false;
                m_fTimer = 0f;
            }
            if (m_bPressed)
            {
                // For example, at 60 fps each frame adds about 0.0167 seconds, so removal mode
                // turns on after roughly 30 frames of holding.
                m_fTimer += Time.deltaTime;
                
                // At 0.5 seconds of holding, later clicks remove bets until the next touch begins.
                if (m_fTimer >= 0.5f)
                        m_bRemoveBet = true;
            }
        }
    }

    /// <summary>
    /// Remove bet placed on table during right click.
    /// </summary>
    public void RCRemoveBet()
    {
        // Runs the same guards as OnClick, including needing a selected chip, then removes without
        // looking at the touch-hold state.
        if (gameLogic.isWheelRotating)
        {
            gameLogic.ShowTweenLabel("Please wait");

            return;
        }

        if (gameLogic.isRefreshChips)
        {
            gameLogic.ShowTweenLabel("Accept Refresh Amount");

            return;
        }

        if(gameLogic.rebetButton.active)
        {
            gameLogic.ShowTweenLabel("Please Click on Rebet button");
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

    IEnumerator TurnOffCollider()
    {
        yield return new WaitForSeconds(1.0f);

        thisCollider.enabled = false;
    }

    /// <summary>
    /// Inspector context-menu action that copies the GameObject name into the first child Text, so
    /// the visible label matches the bet key.
    /// </summary>
    [ContextMenu("ChangeLabel")]
    void ChangeLabel()
    {
        transform.GetComponentInChildren<Text>().text = gameObject.name;
    }
}   
