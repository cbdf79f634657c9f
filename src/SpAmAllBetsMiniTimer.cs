/*
 * Makes each bet spot on the table react to clicks, right-clicks and long presses. A press becomes
 * an add-bet or remove-bet request to SpAmGameLogicMiniTimer. Before any request, the game logic
 * is checked in a fixed order: wheel spinning, chip refresh pending, betting window open, rebet
 * button shown, balance and chip selection. Update times how long the first touch is held, and a
 * hold of 0.5 s or more turns the next OnClick into a removal. The spot's GameObject name is sent
 * as its bet position.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class SpAmAllBetsMiniTimer : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    //Used for identify the type of bet made
    public enum BetType
    {
        /// <summary>
        /// These values are cast to int and sent as the bet type with every add and remove request.
        /// </summary>
        OTHER = 0,
        STRAIGHT = 1,
        SPLIT = 2,
        STREET = 3,
        CORNER = 4,
        ZERO = 5,
        LINE = 6,
        DOZEN = 7,
        COLUMN = 8,
        COLORUP = 9,
    };

    public BetType betType;
    public int maxBetLimit;
    public int minBetLimit;

    private SpAmGameLogicMiniTimer gameLogic;
    /// <summary>
    /// Set from the GameObject name in Start, so renaming the object changes the position string
    /// sent to the game logic.
    /// </summary>
    private string betPos;
    public Collider thisCollider;

    public bool bIsRed = true;


    private bool m_bPressed;
    private bool m_bRemoveBet;
    private float m_fTimer;

    void Awake()
    {
        // FindGameObjectWithTag returns null when nothing has the GameController tag, and the
        // GetComponent call then throws.
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<SpAmGameLogicMiniTimer>();
    }

    void Start()
    {
        betPos = gameObject.name;
        thisCollider = GetComponent<Collider>();
    }


    void OnClick()
    {
        // Spinning and refresh messages are checked first and shown even when the betting window
        // is closed.
        if (gameLogic.isWheelRotating)
        {
            gameLogic.ShowTweenLabel("Please wait");
            return;
        }
        else if (gameLogic.isRefreshChips)
        {
            gameLogic.ShowTweenLabel("Accept Refresh Amount");
            return;
        }

        if (gameLogic.BetAcceptFlag)
        {

            if (gameLogic.rebetButton.active)
            {
                gameLogic.ShowTweenLabel("Please Click on Rebet button");
                return;
            }

            if (gameLogic.getDBalance() <= 0)
            {
                gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
            }

            // A bet amount of zero means no chip is selected, so nothing is sent.
            if (gameLogic.BetAmt() == 0)
            {
                gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
                return;
            }

            // m_bRemoveBet is set by a long press in Update, which turns this tap into a removal
            // instead of an add.
            if (m_bRemoveBet)
            {
                gameLogic.RemoveBet((int)betType, betPos);
                return;
            }

            // Returns without a message when the table max-bet limit is reached.
            if (gameLogic.BIsWheelRotating() || gameLogic.BIsTableMaxBetLimit())
            {
                return;
            }
            
            
            gameLogic.AddSFSBetObject((int)betType, betPos, transform.position, ref thisCollider, minBetLimit, maxBetLimit);
            
        }
        else
        {
            gameLogic.ShowTweenLabel("No More Play Please");
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only the right mouse button is handled here, and it always removes a bet.
        if (eventData.button == PointerEventData.InputButton.Right)
            OnRightClick();
    }
    void OnRightClick()
    {
        if (gameLogic.isWheelRotating)
        {
            gameLogic.ShowTweenLabel("Please wait");
            return;
        }
        else if (gameLogic.isRefreshChips)
        {
            gameLogic.ShowTweenLabel("Accept Refresh Amount");
            return;
        }

        if (gameLogic.BetAcceptFlag)
        {

            if (gameLogic.rebetButton.active)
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

            // Unlike OnClick, this removes a bet even without a long press.
            gameLogic.RemoveBet((int)betType, betPos);
        }

    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }


    public void OnPointerEnter(PointerEventData eventData)
    {
    }


    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is read, so a second finger does not affect the hold timer.
            Touch _touch = Input.GetTouch(0);

            if (_touch.phase == TouchPhase.Began)
            {
                m_bPressed = true;
                m_bRemoveBet = false;
            }

            // When the next touch begins, the long-press flag is cleared, so each removal needs a
            // new hold.
            if (_touch.phase == TouchPhase.Ended)
            {
                m_bPressed = false;
                m_fTimer = 0;
            }

            if (m_bPressed)
            {
                m_fTimer += Time.deltaTime;
                // The hold is timed with frame time, so at 60 fps about 30 frames of an unbroken
                // touch set the removal flag.
                if (m_fTimer >= 0.5f)
                {
                    m_bRemoveBet = true;
                }
            }
        }
    }

    /// <summary>
    /// Disables the collider after one second, which stops this spot from taking further clicks.
    /// </summary>
    IEnumerator TurnOffCollider()
    {
        yield return new WaitForSeconds(1);
        thisCollider.enabled = false;
    }
	//Call bet collider remove bet function
    public void RCRemoveBet()
    {
        // Runs the same guard chain as OnRightClick, so it can be called from outside to remove
        // this spot's bet.
        if (gameLogic.isWheelRotating)
        {
            gameLogic.ShowTweenLabel("Please wait");
            return;
        }
        else if (gameLogic.isRefreshChips)
        {
            gameLogic.ShowTweenLabel("Accept Refresh Amount");
            return;
        }

        if (gameLogic.BetAcceptFlag)
        {

            if (gameLogic.rebetButton.active)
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

    }



    /// <summary>
    /// Editor context-menu helper that copies the object name into the child Text, so the visible
    /// label matches the bet position sent.
    /// </summary>
    [ContextMenu("ChangeLabel")]
    void ChangeLabel()
    {
        transform.GetComponentInChildren<Text>().text = gameObject.name;
    }
}
