/*
 * Makes a UI bet spot for the casino war table. A short tap selects it as the chip target through
 * CasinoWarLogic, while a touch held for half a second turns the next click into removing that
 * spot's last bet. BetPos identifies the spot and must equal the position of its deck region.
 */
using UnityEngine;
using UnityEngine.UI;

public class CWBetRegion : MonoBehaviour
{

    public int BetPos;

    private bool m_bPressed;
    private bool m_bRemoveBet;
    private CWBetRegion.SBetInfo betInfo;
    public CWBetRegion.SBetInfo BetInfo { get { return betInfo; } }

    private float m_fTimer;
    private CasinoWarLogic gameLogic;

    private bool bEnabled;
    /// <summary>
    /// Setting this also toggles the Button's interactable flag, so the object needs a Button
    /// component.
    /// </summary>
    public bool IsEnabled {
        get { return bEnabled; }
        set {
            bEnabled = value;
            GetComponent<Button>().interactable = value;
        }
    }

    public struct SBetInfo
    {
        public int betPos;
        public string betName;

        public SBetInfo(int _betPos, string _betName)
        {
            betPos = _betPos;
            betName = _betName;
        }

    }

    private void Awake()
    {
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<CasinoWarLogic>();
        // Built in Awake from BetPos and the object's name, so BetPos must already be set in the
        // editor when the scene loads.
        betInfo = new CWBetRegion.SBetInfo(this.BetPos,transform.name);
    }

    // Use this for initialization
    void Start()
    {
        IsEnabled = true;
    }

    public void OnClicked()
    {
        if (m_bRemoveBet)
        {
            gameLogic.RemoveLastBet(this);
        }
        else
        {
            Debug.Log("pos is : "+this.BetPos);
            gameLogic.SelectBetRegion(this.BetPos);
        }
    }
    public void OnClick () {

    }
    public void OnRightClicked()
    {
        Debug.Log("On right clicked " + this.BetPos + "this is " + this);
        gameLogic.RemoveLastBet(this);
    }

    // Update is called once per frame
    void Update()
    {
        // Reads the first touch anywhere on the screen, not one inside this spot, so every
        // instance runs the same timer.
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                m_bPressed = true;
                m_bRemoveBet = false;
            }
            // The flag is cleared when the next touch begins, so the click of the release that
            // ends a hold still removes the bet, whichever runs first in that frame.
            if (t.phase == TouchPhase.Ended)
            {
                m_bPressed = false;
                m_fTimer = 0f;
            }

            if (m_bPressed)
            {
                m_fTimer += Time.deltaTime;

                // Example: at 60 frames per second deltaTime is about 0.0167, so the flag sets
                // after about 30 frames of holding.
                if (m_fTimer >= 0.5f)
                {
                    m_bRemoveBet = true;
                }
            }
        }
    }
}
