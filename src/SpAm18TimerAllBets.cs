/*
 * Sits on each betting spot of the table. Awake finds the game logic on the object tagged
 * GameController, and Start takes the spot's object name as its bet position. OnClick,
 * OnRightClick and RCRemoveBet run the same chain of guards: wheel turning, chip refresh pending,
 * bets closed, rebet button showing, and no chip selected. OnClick then adds a bet, or removes one
 * if a touch has been held long enough. The other two always remove. Update measures how long the
 * touch is held and sets the flag that switches OnClick into remove mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class SpAm18TimerAllBets : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler 
{
	/// <summary>
	/// The int cast of each value goes to the game logic. OTHER is 0, and the following values
	/// count up to COLORUP at 9.
	/// </summary>
	public enum BetType
    {
		OTHER = 0,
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
	SpAm18TimerGameLogic gameLogic;
	/// <summary>
	/// Filled from the GameObject name in Start, so renaming a spot changes the position sent with
	/// its bets.
	/// </summary>
	private string betPos;
	public Collider thisCollider;
	public bool bIsRed = true;
	private bool m_bPressed;
	private bool m_bRemoveBet;
	private float m_fTimer;

	void Awake()
	{
		gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<SpAm18TimerGameLogic>();
	}
	void Start()
	{
		betPos = transform.gameObject.name;
		thisCollider = GetComponent<Collider>();
	}

	/// <summary>
	/// The order of the guards sets which message the player sees. A turning wheel is reported
	/// before a pending refresh, and that before closed betting.
	/// </summary>
	void OnClick()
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
			// Set by Update once a touch has been held for 0.5 seconds. While it stays set, a
			// click removes a bet instead of adding one.
			if (m_bRemoveBet)
			{
				gameLogic.RemoveBet((int)betType, betPos);
				return;
			}
            // These guards return without any message, unlike the earlier checks.
            if (gameLogic.BIsWheelRotating() || gameLogic.BIsTableMaxBetLimit())
                return;
			gameLogic.AddSFSBetObject((int)betType, betPos, transform.position, ref thisCollider, minBetLimit, maxBetLimit);

        }
		else
        {
			gameLogic.ShowTweenLabel("No More Play Please");
		}
	}
    /// <summary>
    /// Only the right mouse button is handled here, and other buttons do nothing.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)
            OnRightClick();
    }

    /// <summary>
    /// Runs the same guards as OnClick but always removes a bet. If betting is closed it stays
    /// silent instead of showing a message.
    /// </summary>
    void OnRightClick()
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
    public void OnPointerExit(PointerEventData eventData)
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }
    void Update()
	{
		// Only the first touch is read. Ending the touch resets the hold timer, and the next
		// touch the remove mode.
		if (Input.touchCount > 0)
		{

			Touch touches = Input.GetTouch(0);
			if (touches.phase == TouchPhase.Began)
			{
				m_bPressed = true;
				m_bRemoveBet = false;
			}
			if (touches.phase == TouchPhase.Ended)
			{
				m_bPressed = false;
				m_fTimer = 0.0f;
			}
			if (m_bPressed)
			{
				m_fTimer += Time.deltaTime;
				// The timer adds up frame times while the touch is pressed. At 60 fps, about 30
				// frames of holding reach 0.5 seconds. Every instance reads the global touch
				// state, so a hold anywhere on the screen sets remove mode on all spots.
				if (m_fTimer >= 0.5f)
				{
					m_bRemoveBet = true;
				}
			}
		}
	}

	IEnumerator TurnOffCollider()
	{
		yield return new WaitForSeconds(1);
		thisCollider.enabled = false;
    }
    /// <summary>
    /// A public entry point with the same guards and removal as OnRightClick.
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
    /// Editor context-menu helper: sets the child Text to the spot's object name, so the label
    /// matches the bet position.
    /// </summary>
    [ContextMenu("ChangeLabel")]
    void ChangeLabel()
    {
		transform.GetComponentInChildren<UnityEngine.UI.Text>().text = transform.gameObject.name;

	}
}
