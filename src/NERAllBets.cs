/*
 * Clickable bet region on a roulette-style board, keyed by its GameObject name. A click passes
 * guards on NERGameLogic state (auto wait, spinning wheel, pending chip refresh, no chip selected)
 * before a bet is placed. A touch held for half a second switches the next click to removing the
 * bet instead. Hovering shows and hides NERGameLogic's tooltip, and RCRemoveBet removes a bet
 * behind similar guards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class NERAllBets : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public enum BetType
    {
        OTHER, STRAIGHT, SPLIT, STREET, CORNER, ZERO, LINE, DOZEN, COLUMN, COLORUP, NEIGHBOUR
    }
    public BetType betType;

    public int maxBetLimit;
    public int minBetLimit;
    private NERGameLogic gameLogic;
    private string betPos;
    public bool bIsRed = true;
    // Close cam
    public Collider thisCollider;

    //Remove bet (Long press)
    bool m_bPressed;
    bool m_bRemoveBet;
    float m_fTimer;

    void Awake()
    {
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<NERGameLogic>();
    }

    // Use this for initialization
    void Start()
    {
        // The object name is the bet position sent to the game logic, so renaming the object
        // changes the bet key.
        betPos = gameObject.name;
        // Only fully opaque pixels of the image take pointer hits, so transparent parts of the
        // shape don't trigger this region.
        GetComponent<Image>().alphaHitTestMinimumThreshold = 1.0f;
    }

    void OnMouseDown()
    {
    }

    public void OnClick()
    {
        if (gameLogic.autowaittime)
        {
            return;
        }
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
        // When rebet is available, the previous bets are restored and the table chips cleared
        // before this click's bet is added below.
        if (gameLogic.rebetButton.active)
        {
            gameLogic.Rebet();
            gameLogic.ClearAllBet(); // To immediately clear chips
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


        // Check if remove bet
        if (m_bRemoveBet)
        {
            // Remove bet
            gameLogic.RemoveBet((int)betType, betPos);
            return;
        }

        if (gameLogic.BIsWheelRotating() || gameLogic.BIsTableMaxBetLimit())
        {
            return;
        }
        // Neighbour bets pass the whole component; other types pass the type, position name, world
        // position and limits.
        if (betType == BetType.NEIGHBOUR)
        {
            gameLogic.AddSFSBetObject(this);
            return;
        }
        gameLogic.AddSFSBetObject((int)betType, betPos, transform.position, minBetLimit, maxBetLimit);

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (betType == BetType.NEIGHBOUR)
        {
            gameLogic.showToolTip((int)betType, betPos, transform.position, this);
            return;
        }
        gameLogic.showToolTip((int)betType, betPos, transform.position, this);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        gameLogic.hideToolTip();
    }

    void Update()
    {
        // Reads the screen's first touch, not a touch on this region, so every instance times the
        // same press. Only touch input arms remove mode; mouse clicks always add.
        if (Input.touchCount > 0)
        {
            var touch = Input.GetTouch(0);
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
                // Example: at 0.1 s per frame, the fifth frame of a held touch reaches 0.5 s and
                // arms removal.
                if (m_fTimer >= 0.5f)
                {
                    m_bRemoveBet = true;
                }
            }
        }
    }

    IEnumerator TurnOffCollider()
    {
        yield return new WaitForSeconds(1f);
        thisCollider.enabled = false;
    }

    [ContextMenu("ChangeLabel")]
    void ChangeLabel()
    {
        transform.GetComponentInChildren<Text>().text = gameObject.name;
    }

    public void RCRemoveBet()
    {
        if (gameLogic.autowaittime)
        {
            return;
        }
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
        // Unlike OnClick, an active rebet blocks removal here and asks the player to use the
        // replay button.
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
