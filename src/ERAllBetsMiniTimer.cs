using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

// *****************************************
// Class responsible for triggering bets
// *****************************************
public class ERAllBetsMiniTimer : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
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
    public int maxBetLimit;
    public int minBetLimit;
    public bool bIsRed = true;
    private ERGameLogicMiniTimer gameLogic;
    private string betPos;
    public Collider thisCollider;
    bool m_bPressed;
    bool m_bRemoveBet;
    float m_fTimer;

    private void Awake()
    {
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<ERGameLogicMiniTimer>();
    }

    // Use this for initialization
    void Start()
    {
        betPos = gameObject.name;
        GetComponent<UnityEngine.UI.Image>().alphaHitTestMinimumThreshold = 1;
    }

    public void OnClick()
    {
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
        if (gameLogic.BetAcceptFlag == true)
        {
            if (gameLogic.rebetButton.active)
            {
                gameLogic.Rebet();
                gameLogic.ClearAllBet();
            }
            if (gameLogic.getDBalance() <= 0)
                gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");

            if (gameLogic.BetAmt() == 0)
            {
                gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
                return;
            }
            if (m_bRemoveBet)
            {
                gameLogic.RemoveBet((int)betType, betPos);
            }
            else
            {
                if (gameLogic.BIsWheelRotating() || gameLogic.BIsTableMaxBetLimit())
                    return;

                gameLogic.AddSFSBetObject((int)betType, betPos, transform.position, minBetLimit, maxBetLimit);
            }
        }
        else
        {
            gameLogic.ShowTweenLabel("No More Play Please");
        }

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!gameLogic.rebetButton.active)
            gameLogic.showToolTip((int)betType, betPos, transform.position);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        gameLogic.hideToolTip();
    }

    void Update()
    {
        if (Input.touchCount > 0)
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
                m_fTimer = 0;
            }
            if (m_bPressed)
            {
                m_fTimer += Time.deltaTime;
                if (m_fTimer >= 0.5f)
                    m_bRemoveBet = true;
            }
        }
    }

    IEnumerator TurnOffCollider()
    {
        yield return new WaitForSeconds(1f);
        thisCollider.enabled = false;
    }

    public void RCRemoveBet()
    {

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

        // Only when bets are being accepted, it goes into this 
        if (gameLogic.BetAcceptFlag == true)
        {
            if (gameLogic.rebetButton.active)
            {
                gameLogic.ShowTweenLabel("Please click on Replay button");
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
    }

    [ContextMenu("ChangeLabel")]
    void ChangeLabel()
    {
        transform.GetComponentInChildren<UnityEngine.UI.Text>().text = gameObject.name;
    }
}
