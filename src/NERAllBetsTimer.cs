/*
 * A bet spot on the roulette table that passes bet placement and removal to the game controller
 * found by the "GameController" tag in Awake. The spot's bet key is its object name, read in
 * Start. OnClick checks the game state in a fixed order (wheel turning, chip refresh pending,
 * betting open) before it adds a bet. Update times a touch hold, and a hold of half a second or
 * more turns the next click into a removal. Pointer enter and exit show and hide a tooltip for the
 * spot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NERAllBetsTimer : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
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
		COLORUP,
		NEIGHBOUR,
	}

	public BetType betType;
	public int maxBetLimit;
	public int minBetLimit;
	NERGameLogicTimer gameLogic;
	string betPos;
	public Collider thisCollider;

	public bool bIsRed = true;

	bool m_bPressed = false;
	bool m_bRemoveBet = false;
	float m_fTimer = 0.0f;
	void Awake()
	{
		gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<NERGameLogicTimer>();
	}

	void Start()
	{
		betPos = gameObject.name;
		// With a threshold of 1, only fully opaque pixels of the image take pointer events, so
		// clicks on transparent areas of the spot's sprite pass through.
		GetComponent<Image>().alphaHitTestMinimumThreshold = 1f;
	}

	public void OnClick()
	{
		if(gameLogic.isWheelRotating) 
		{
			gameLogic.ShowTweenLabel("Please wait");
			return;
		}

		if(gameLogic.isRefreshChips)
		{
			gameLogic.ShowTweenLabel("Accept Refresh Amount");
			return;
		}

		if(gameLogic.BetAcceptFlag)
		{
			// With the rebet button showing, the previous round's bets are replayed and then
			// cleared before this click goes on to place a bet.
			if(gameLogic.rebetButton.active)
			{
				gameLogic.Rebet();
				gameLogic.ClearAllBet();
			}

			// A low balance only shows a message and does not return, so the click still goes on
			// to the chip check.
			if(gameLogic.getDBalance() <= 0) 
			{
				gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
			}
			if(gameLogic.BetAmt() == 0)
			{
				gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
				return;
			}

			// Set by Update after a touch held for 0.5 s or more, so this click removes the spot's
			// bet instead of adding one.
			if(m_bRemoveBet)
			{
				gameLogic.RemoveBet((int)betType,betPos);
				return;
			}

			
			if(gameLogic.BIsWheelRotating() || gameLogic.BIsTableMaxBetLimit())
				return;

			GameObject mCamera = GameObject.FindWithTag("MainCamera");
			// NEIGHBOUR spots pass the component itself, and all other types pass type, key, world
			// position and both limits, with -1 as the last argument.
			if (betType == BetType.NEIGHBOUR)
			{
				gameLogic.AddSFSBetObject(this);
			}
			else
				gameLogic.AddSFSBetObject((int)betType,betPos,transform.position,minBetLimit,maxBetLimit,-1);
		}
		else
		{
			gameLogic.ShowTweenLabel("No More Play Please");
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		if(!gameLogic.rebetButton.active)
		{
			// Both branches make the same call, so the tooltip does not depend on the bet type.
			if (betType == BetType.NEIGHBOUR)
			{
				gameLogic.showToolTip((int)betType,betPos,transform.position,this);
			}
			else
				gameLogic.showToolTip((int)betType,betPos,transform.position,this);
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		gameLogic.hideToolTip();
	}

	/// <summary>
	/// Only the first touch is read. The timer counts while it is held and resets when it is
	/// lifted, and the next touch clears the removal, so a removal needs a fresh hold each time.
	/// </summary>
	void Update()
	{
		if(Input.touchCount > 0)
		{
			Touch t = Input.GetTouch(0);
			if(t.phase == TouchPhase.Began)
			{
				m_bPressed = true;
				m_bRemoveBet = false;
			}

			if(t.phase == TouchPhase.Ended)
			{
				m_bPressed = false;
				m_fTimer = 0;
			}

			if(m_bPressed)
			{
				m_fTimer += Time.deltaTime;
				if(m_fTimer >= 0.5f)
				{
					m_bRemoveBet = true;
				}
			}
		}
	}

	/// <summary>
	/// Runs the same guards as OnClick, but with the rebet button showing it refuses instead of
	/// rebetting, and it removes the bet without needing a hold.
	/// </summary>
	public void RCRemoveBet()
	{
		if(gameLogic.isWheelRotating) 
		{
			gameLogic.ShowTweenLabel("Please wait");
			return;
		}

		if(gameLogic.isRefreshChips)
		{
			gameLogic.ShowTweenLabel("Accept Refresh Amount");
			return;
		}

		if(gameLogic.BetAcceptFlag)
		{
			if(gameLogic.rebetButton.active)
			{
				gameLogic.ShowTweenLabel("Please Click on Replay button");
				return;
			}

			if(gameLogic.getDBalance() <= 0) 
			{
				gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
			}
			if(gameLogic.BetAmt() == 0)
			{
				gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
				return;
			}

			gameLogic.RemoveBet((int)betType,betPos);

		}
	}

	/// <summary>
	/// Adds an editor context-menu action that copies the object name into the child Text label.
	/// </summary>
	[ContextMenu("ChangeLabel")]
	void ChangeLabel()
	{
		transform.GetComponentInChildren<Text>().text = gameObject.name;
	}
}
