/*
 * One betting spot on the roulette table, named after the bet position it stands for. A click adds
 * a bet through the game logic. A right click, RCRemoveBet, or a click after a half-second touch
 * hold removes the bet instead. Each path first checks the wheel, a pending refresh, the rebet
 * button and chip selection, and shows a short message when one of them blocks the action.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class SpAmAllBets : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    /// <summary>
    /// The integer values, OTHER = 0 through COLORUP = 9, are what gets sent to the game logic, so
    /// reordering members changes the bet types reported.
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
    };

    public BetType betType;
    public bool bIsRed = true;

    /// <summary>
    /// Per-spot limits passed along with each added bet.
    /// </summary>
    public int maxBetLimit;
    public int minBetLimit;
    SpAmGameLogic gameLogic;
    string betPos;
    public Collider thisCollider;

    bool m_bPressed = false;
    bool m_bRemoveBet = false;
    float m_fTimer;

    void Awake()
    {
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<SpAmGameLogic>();
    }
    void Start()
    {
        // The GameObject name is the bet position identifier passed to the game logic, and
        // ChangeLabel copies it to the spot's label.
        betPos = gameObject.name;
        thisCollider = GetComponent<Collider>();
    }

    void OnClick()
    {
        //if wheel still rotating, do not allow bets
        if (gameLogic.isWheelRotating)
        {
            gameLogic.ShowTweenLabel("Please wait");            
            return;
        }

        //if last time-bet is not accepted, dun allow more bets to be placed
        if (gameLogic.isRefreshChips)
        {
            gameLogic.ShowTweenLabel("Accept Refresh Amount");
            return;
        }

        if (gameLogic.rebetButton.active)
        {
            gameLogic.ShowTweenLabel("Please Click on Rebet button");
            return;
        }

        if (gameLogic.getDBalance() <= 0)
            gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");

        if (gameLogic.BetAmt() == 0)
        {
            gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
            return;
        }
        // After a half-second hold detected in Update, a tap removes this bet instead of adding
        // one.
        if (m_bRemoveBet)
        {
            gameLogic.RemoveBet((int)betType, betPos);
            return;
        }

        // These two checks return without a message, unlike the ones above.
        if (gameLogic.BIsWheelRotating() || gameLogic.BIsTableMaxBetLimit())
            return;

        // thisCollider is passed by ref, so AddSFSBetObject can change which collider this field
        // holds.
        gameLogic.AddSFSBetObject((int)betType, betPos, this.transform.position, ref thisCollider, minBetLimit, maxBetLimit);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only right clicks are acted on; other buttons do nothing here.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            OnRightClick();
        }
    }

    void OnRightClick()
    {
        if (gameLogic.isWheelRotating)
        {
            gameLogic.ShowTweenLabel("Please wait");
            return;
        }

        //if last time-bet is not accepted, dun allow more bets to be placed
        if (gameLogic.isRefreshChips)
        {
            gameLogic.ShowTweenLabel("Accept Refresh Amount");
            return;
        }

        if (gameLogic.rebetButton.active)
        {
            gameLogic.ShowTweenLabel("Please Click on Rebet button");
            return;
        }

        if (gameLogic.getDBalance() <= 0)
            gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");

        if (gameLogic.BetAmt() == 0)
        {
            gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
            return;
        }

        gameLogic.RemoveBet((int)betType, betPos);

    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }
    void Update()
    {
        // Reads the first touch anywhere on the screen, not only touches on this spot, so the hold
        // timer runs for any touch.
        if(Input.touchCount > 0)
        {
            Touch _touch = Input.GetTouch(0);
            if(_touch.phase == TouchPhase.Began)
            {
                m_bPressed = true;
                m_bRemoveBet = false;
            }

            // Lifting the finger resets the timer so the next hold counts from zero.
            if(_touch.phase == TouchPhase.Ended)
            {
                m_bPressed = false;
                m_fTimer = 0f;
            }

            if (m_bPressed)
            {
                // At 60 frames per second, about 30 frames of holding reach 0.5.
                m_fTimer += Time.deltaTime;
                // Half a second of holding sets remove mode until the next touch begins.
                if (m_fTimer >= 0.5f)
                {                    
                    m_bRemoveBet = true;
                }
            }
        }
    }

    System.Collections.IEnumerator TurnOffCollider()
    {
        yield return new WaitForSeconds(1.0f);
        thisCollider.enabled = false;
    }
  
   /// <summary>
   /// Removal entry point for callers outside the pointer events. It runs the same guards as
   /// OnRightClick, then removes this spot's bet.
   /// </summary>
   public void RCRemoveBet()
    {
        if (gameLogic.isWheelRotating)
        {
            gameLogic.ShowTweenLabel("Please wait");
            return;
        }

        //if last time-bet is not accepted, dun allow more bets to be placed
        if (gameLogic.isRefreshChips)
        {
            gameLogic.ShowTweenLabel("Accept Refresh Amount");
            return;
        }

        if (gameLogic.rebetButton.active)
        {
            gameLogic.ShowTweenLabel("Please Click on Rebet button");
            return;
        }

        if (gameLogic.getDBalance() <= 0)
            gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");

        if (gameLogic.BetAmt() == 0)
        {
            gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
            return;
        }

        gameLogic.RemoveBet((int)betType, betPos);
    }

    /// <summary>
    /// Editor context-menu command that sets the child Text label to this GameObject's name.
    /// </summary>
    [ContextMenu("ChangeLabel")]
    void ChangeLabel()
    {
        transform.GetComponentInChildren<Text>().text = gameObject.name;
    }
}
