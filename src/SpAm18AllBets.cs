/*
 * Each tappable bet spot on the table passes taps on to the shared SpAm18GameLogic, which it finds
 * in Awake by the GameController tag. OnClick runs a chain of gate checks and then adds or removes
 * a bet, keyed by the integer value of betType and the object's name. Update watches the first
 * touch, and a hold of half a second puts the spot into remove mode for the next OnClick.
 * RCRemoveBet runs the same gates but always removes.
 */
using UnityEngine;
using System.Collections;

public class SpAm18AllBets : MonoBehaviour {
	/// <summary>
	/// The integer values are what is sent as the bet type, so renumbering or reordering them
	/// changes what game logic receives.
	/// </summary>
	public enum BetType { OTHER = 0, STRAIGHT = 1, SPLIT = 2, STREET = 3, CORNER = 4, ZERO = 5, LINE = 6, DOZEN = 7, COLUMN = 8, COLORUP = 9 };
	public int maxBetLimit;
	public int minBetLimit;
	public bool bIsRed = true;
	SpAm18GameLogic gameLogic;
	public BetType betType;
	/// <summary>
	/// Filled from the GameObject's name in Start, so renaming a spot in the scene changes the key
	/// used to add and remove its bets.
	/// </summary>
	string betPos;

	public Collider thisCollider;
	/// <summary>
	/// The three fields below hold long-press state: Update writes them and OnClick reads
	/// m_bRemoveBet.
	/// </summary>
	bool m_bPressed = false;
	bool m_bRemoveBet = false;
	float m_fTimer=0;

	void Awake()
	{
		gameLogic = GameObject.FindGameObjectWithTag ("GameController").GetComponent<SpAm18GameLogic>();
	}

	void Start() {
		betPos = gameObject.name;
		thisCollider = GetComponent<Collider> ();
	}

    public void OnClick()
    {
        // Each blocking state shows a message and returns before any bet call, so these checks
        // must stay ahead of the add and remove calls.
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

        // Remove mode bypasses the wheel and table-limit checks below, so a bet can be removed
        // even when no more can be added.
        if (m_bRemoveBet)
        {
            gameLogic.RemoveBet((int)betType, betPos);
            return;
        }
        if (gameLogic.BIsWheelRotating() || gameLogic.BIsTableMaxBetLimit())
        {
            return;
        }

        // The spot's world position and collider go with the bet, together with this spot's own
        // min and max limits.
        gameLogic.AddSFSBetObject((int)betType, betPos, transform.position, ref thisCollider, minBetLimit, maxBetLimit);
	}

	void Update()
	{
		// Only touch index 0 is read, so mouse input never turns on remove mode.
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
				// Release clears the timer but leaves m_bRemoveBet set, so a click handled after
				// the release still removes; it is cleared only when the next touch begins.
				m_fTimer = 0;
			}

			if (m_bPressed)
			{
				m_fTimer += Time.deltaTime;
				// At 60 fps each frame adds about 0.0167 s, so remove mode starts after about 30
				// frames of holding.
				if (m_fTimer >= 0.5f)
				{
					m_bRemoveBet = true;
				}
			}
		}
	}

	/// <summary>
	/// Removes this spot's bet no matter how long it was pressed, but it still needs a chip
	/// selected, because BetAmt() returning 0 stops it.
	/// </summary>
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

	/// <summary>
	/// Waits one second and then disables the spot's collider, which stops any further hits on it.
	/// </summary>
	IEnumerator TurnOffCollider() {
		yield return new WaitForSeconds (1);
		thisCollider.enabled = false;
	}

	/// <summary>
	/// Editor context-menu helper that copies the object name into its child Text label.
	/// </summary>
	[ContextMenu("ChangeLabel")]
	void ChangeLabel() {
		transform.GetComponentInChildren<UnityEngine.UI.Text> ().text = gameObject.name;
	}
}
