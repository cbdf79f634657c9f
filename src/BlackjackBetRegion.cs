/*
 * Handles one betting spot's button. A short click selects the spot for new chips, while a long
 * touch or a right click removes its last bet through the game logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackjackBetRegion : MonoBehaviour {
    BlackjackBetRegion.SBetInfo betInfo;
    public BlackjackBetRegion.SBetInfo BetInfo { get { return betInfo; } }

    public int BetPos;

    bool m_bPressed;
    bool m_bRemoveBet;
    float m_fTimer;
    private BJGameLogic gameLogic;
    private void Awake() {
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<BJGameLogic>();
        // BetPos is copied here, so later changes to BetPos do not reach betInfo.
        betInfo = new SBetInfo(BetPos, transform.name);
    }

    private void Start() {
        IsEnabled = true;
    }

    /// <summary>
    /// The setter also sets the Button's interactable state, so the GameObject must carry a Button.
    /// </summary>
    private bool bEnabled;
    public bool IsEnabled {
        get {
            return bEnabled;
        }
        set {
            bEnabled = value;
            this.GetComponent<Button>().interactable = value;
        }
    }

    public void OnClicked() {
        if (m_bRemoveBet) {
            gameLogic.RemoveLastBet(this);
        }
        else {
            gameLogic.SelectBetRegion(BetPos);
        }
    }

    public void OnClick() {

    }

    public void OnRightClicked() {
        Debug.Log("On right clicked " + BetPos + "this is " + this);
        gameLogic.RemoveLastBet(this);
    }

    // Update is called once per frame
    private void Update() {
        // Only the first touch is tracked; holding it 0.5 s or more marks the next click as a
        // removal, and releasing resets the timer.
        if (Input.touchCount > 0) {
            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began) {
                m_bPressed = true;
                m_bRemoveBet = false;
            }

            if (touch.phase == TouchPhase.Ended) {
                m_bPressed = false;
                m_fTimer = 0;
            }

            if (m_bPressed) {
                m_fTimer += Time.deltaTime;

                // m_bRemoveBet is reset when the next touch begins, so the click of the release
                // still reads it.
                if (m_fTimer >= 0.5f) {
                    m_bRemoveBet = true;
                }
            }
        }
    }

    public struct SBetInfo {
        public int betPos;
        public string betName;

        public SBetInfo(int _betPos, string _betName) {
            betPos = _betPos;
            betName = _betName;
        }
    }
}
