/*
 * Turns a click or long press on one betting spot of the roulette table into a place-bet or
 * remove-bet request on the ERGameLogicTimer of the GameController-tagged object. The spot's
 * GameObject name becomes betPos, and its betType enum value is sent as an int together with its
 * position and min/max limits. OnClick runs a chain of guards, each showing a message label,
 * before adding a bet. A long press detected in Update switches that click to removal. Hovering
 * shows the game logic's tooltip for the spot, and RCRemoveBet removes a bet directly behind
 * similar guards.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ERAllBetsTimer : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// The integer values, OTHER = 0 up to COLORUP = 9, are what the game logic receives, so
    /// reordering the members changes what is sent.
    /// </summary>
    public enum BetType
    {
        OTHER, STRAIGHT, SPLIT, STREET, CORNER,
        ZERO, LINE, DOZEN, COLUMN, COLORUP
    }

    public BetType betType;
    public bool bIsRed = true;
    public int maxBetLimit;
    public int minBetLimit;

    ERGameLogicTimer gameLogic;
    string betPos;
    public Collider thisCollider;
    private bool m_bPressed;
    private bool m_bRemoveBet;
    private float m_fTimer;

    private void Awake()
    {
        // Done in Awake so the reference exists before Start or any pointer callback; a missing
        // GameController tag or component throws here.
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<ERGameLogicTimer>();
    }

    // Use this for initialization
    void Start()
    {
        betPos = gameObject.name;
        // Only pixels whose alpha reaches 1 take raycasts, so transparent areas of the spot image
        // let clicks through; Unity needs the sprite texture to be readable for this.
        GetComponent<UnityEngine.UI.Image>().alphaHitTestMinimumThreshold = 1;
    }

    public void OnClick()
    {
        // Guard order matters: a spinning wheel or a pending refresh blocks the click first, and
        // the closed-betting message is shown only when neither applies.
        if (gameLogic.isWheelRotating == true)
        {
            gameLogic.ShowTweenLabel("Please wait");
            return;
        }
        if (gameLogic.isRefreshChips)
        {
            gameLogic.ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (gameLogic.BetAcceptFlag)
        {
            // While the rebet button is showing, a click first calls Rebet and then ClearAllBet
            // before this spot's own bet is handled.
            if (gameLogic.rebetButton.active)
            {
                gameLogic.Rebet();
                gameLogic.ClearAllBet();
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

            // m_bRemoveBet is set by a touch held for 0.5 s, so the click that ends that hold
            // removes the bet on this spot instead of adding one.
            if (m_bRemoveBet)
            {
                gameLogic.RemoveBet((int)betType, betPos);
                return;
            }
           
            if (gameLogic.BIsWheelRotating() || gameLogic.BIsTableMaxBetLimit())
            {
                return;
            }
            GameObject.FindWithTag("MainCamera");
            // Reached only after the chip, wheel and table-limit checks pass; the spot's world
            // position goes along with its limits.
            gameLogic.AddSFSBetObject((int)betType, betPos, transform.position, minBetLimit, maxBetLimit);
        }
        else if (gameLogic.BetAcceptFlag == false)
        {
            gameLogic.ShowTweenLabel("No More Play Please");
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The tooltip is suppressed while the rebet button is showing, while exit always hides it.
        if (gameLogic.rebetButton.active == false)
        {
            gameLogic.showToolTip((int)betType, betPos, transform.position);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        gameLogic.hideToolTip();
    }

    /// <summary>
    /// Tracks the first touch. Canceled resets the long-press state, and holding for 0.5 s turns on
    /// removal. Ended stops the hold timer, and the next Began clears the long-press state.
    /// </summary>
    void Update()
    {
        // Every ERAllBetsTimer runs this on the same touch 0, so a long press anywhere on screen
        // sets m_bRemoveBet on all spots, not just the one being touched.
        if (Input.touchCount > 0)
        {
            Touch theTouch = Input.GetTouch(0);

            if (theTouch.phase == TouchPhase.Began)
            {
                m_bPressed = true;
                m_bRemoveBet = false;
                m_fTimer = 0f;
            }
            if (theTouch.phase == TouchPhase.Ended)
            {
                m_bPressed = false;
            }
            if (theTouch.phase == TouchPhase.Canceled)
            {
                m_bPressed = false;
                m_bRemoveBet = false;
                m_fTimer = 0f;
            }


            if(m_bPressed)
            {
                m_fTimer += Time.deltaTime;
                // At 60 frames per second the threshold is reached after about 30 frames of
                // holding.
                if(m_fTimer >= 0.5f)
                {
                    m_bRemoveBet = true;
                }
            }

        }
    }

    public void RCRemoveBet()
    {
        if (gameLogic.isWheelRotating == true)
        {
            gameLogic.ShowTweenLabel("Please wait");
            return;
        }
        if (gameLogic.isRefreshChips)
        {
            gameLogic.ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (gameLogic.BetAcceptFlag)
        {
            // Unlike OnClick, an active rebet button blocks removal with a message rather than
            // triggering Rebet.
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

            // Removes without needing a long press.
            gameLogic.RemoveBet((int)betType, betPos);
        }
    }

    /// <summary>
    /// Editor context-menu helper that copies the object's name into its child Text; it needs a
    /// Text component among the children.
    /// </summary>
    [ContextMenu("ChangeLabel")]
    void ChangeLabel()
    {
        transform.GetComponentInChildren<UnityEngine.UI.Text>().text = gameObject.name;
    }
}
