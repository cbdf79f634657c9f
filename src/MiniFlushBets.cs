/*
 * Turns a click on a betting spot into a bet request to the scene's game controller, after
 * checking the balance and that a chip is chosen. The spot's betType decides which AddSFSBetObject
 * overload is called, while Update separately tracks how long a touch is held.
 */
using UnityEngine;

public class MiniFlushBets : MonoBehaviour
{
    public BetType betType;

    public int maxBetLimit;
    public int minBetLimit;

    private MiniFlushGameLogic gameLogic;

    private string betPos;

    public Collider thisCollider;

    private bool m_bPressed = false;
    private bool m_bRemoveBet = false;
    private float m_fTimer = 0;

    public enum BetType
    {
        NONE = -1, ANTE, LOW, HIGH, BETLOW, BETHIGH
    };

    // Use this for initialization
    void Awake()
    {
        // Needs an object tagged GameController that carries MiniFlushGameLogic; OnClick relies on
        // this reference.
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<MiniFlushGameLogic>();

    }

    private void Start()
    {
        // The object's name becomes the bet position sent with ANTE, LOW and HIGH bets.
        betPos = gameObject.name;
       
    }
    private void handleAnteBtnClick()
    {
    }


    public void OnClick()
    {


        gameLogic.setBetAmt(gameLogic.SelectedBetAmt);

        // A zero or negative balance is reported before a missing chip, and either check stops the
        // bet.
        if (gameLogic.getDBalance() <= 0)
        {
            gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ", null);
            return;
        }
        if (gameLogic.BetAmt == 0)
        {
            gameLogic.ShowTweenLabel("Please select a Chip before placing bets!", null);
            return;
        }
        gameLogic.setBetAmt(gameLogic.SelectedBetAmt);
        // BETLOW and BETHIGH (3 and 4) pass this whole component; ANTE, LOW and HIGH (0 to 2) pass
        // position, limits and amount instead.
        if ((int)betType >= (int)BetType.BETLOW)
        {
            Debug.LogError("jordan: " + (int)betType);
            gameLogic.AddSFSBetObject(this);
        }
        else
        {
            double betAmt = gameLogic.BetAmt;
            gameLogic.AddSFSBetObject((int)betType, betPos, transform.position, minBetLimit, maxBetLimit, betAmt);
        }

    }

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is read.
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                m_bPressed = true;
            }
            if (touch.phase == TouchPhase.Ended)
            {
                m_bPressed = false;
                m_bRemoveBet = false;
                m_fTimer = 0;
            }
            if (m_bPressed == true)
            {
                m_fTimer += Time.deltaTime;

                // While pressed, frame times add up, so after about 0.5 seconds held m_bRemoveBet
                // stays true until the touch ends.
                if (m_fTimer >= 0.5f)
                {
                    m_bRemoveBet = true;
                }
            }
        }

    }
}
