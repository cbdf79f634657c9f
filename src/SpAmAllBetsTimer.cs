using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

// This class is assigned to each of the roulette numbers to identify their bet type and validate limits.
public class SpAmAllBetsTimer : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,IPointerClickHandler,IBetRegion {
	
	private SpAmGameLogicTimer 					gameLogic;
	public BetType 								betType;
	public int 									maxBetLimit;
	public int 									minBetLimit;
	private string 								betPos;
	public bool 								bIsRed 			= true;
	public Collider 							thisCollider;

	private	bool								m_bPressed;
	private bool								m_bRemoveBet;
	private	float								m_fTimer;
	void Awake () 
	{
		gameLogic 									  = GameObject.FindGameObjectWithTag("GameController").GetComponent<SpAmGameLogicTimer>();
	}

	void Start()
	{
		// The object's name is the bet position sent to the server, so renaming a region changes
		// the bet it places.
		betPos = gameObject.name;
		thisCollider = GetComponent<Collider>();
	}


	// When player clicks on the bet table .This will add the bet on the region
	void OnClick()
	{	

		// Check if the wheel is rotating or the chips are refreshing then show proper Message.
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

		if(gameLogic.BetAcceptFlag == true)
		{
			if(gameLogic.rebetButton.active)
			{
				gameLogic.ShowTweenLabel("Please Click on Prev button");
				return;
			}
			// A zero balance only shows a message; execution continues and the bet may still be
			// placed.
			if(gameLogic.getDBalance() <= 0)
			{
				gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
			}

			if(gameLogic.BetAmt() == 0)
			{
				gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
				return;
			}

			// If the touch was held long enough then we remove the bet
			if(m_bRemoveBet)
			{
				gameLogic.RemoveBet((int)betType,betPos);
				return;
			}
			//Call add bet function to add up the bet
			if(gameLogic.BIsWheelRotating() == false && gameLogic.BIsTableMaxBetLimit() == false)
			{
				gameLogic.AddSFSBetObject((int)betType,betPos,this.transform.position,ref thisCollider,minBetLimit,maxBetLimit);
				GlobalToolTip.instance.showToolTip(this,(int)betType,betPos, Input.mousePosition);
			}
		}
		else
		{
			gameLogic.ShowTweenLabel("No More Play Please");
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if(eventData.button == PointerEventData.InputButton.Right)
		{
			OnRightClick();
		}
	}

	/// <summary>
	/// Same checks as a left click, but it always removes the bet on this region.
	/// </summary>
	void OnRightClick()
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
		
		if(gameLogic.BetAcceptFlag == true)
		{
			if(gameLogic.rebetButton.active)
			{
				gameLogic.ShowTweenLabel("Please Click on Rebet button");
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
	/// Any failure from the lookup counts as no bet, for example a region that has no bet yet.
	/// </summary>
	public double getTotalBetAmount()
	{
		try
		{
			return gameLogic.getBetRegionAmount(betPos , (int)betType);
		}
		catch
		{
			return 0;
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		GlobalToolTip.instance.hideToolTip();
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		GlobalToolTip.instance.showToolTip(this,(int)betType,betPos, eventData.position);
	}

	/// <summary>
	/// Only the first touch is tracked, and touches on any region update this region's flags.
	/// Example: a touch held for 0.5 s sets m_bRemoveBet until the next touch begins.
	/// </summary>
	void Update()
	{
		if(Input.touchCount > 0)
		{
			Touch m_touch = Input.GetTouch(0);
			if(m_touch.phase == TouchPhase.Began)
			{
				m_bPressed = true;
				m_bRemoveBet = false;
			}
			if(m_touch.phase == TouchPhase.Ended)
			{
				m_bPressed = false;
				m_fTimer 	 = 0;
			}
			if(m_bPressed == true)
			{
				m_fTimer += Time.deltaTime;
				if(m_fTimer >= 0.5f)
				{
					m_bRemoveBet = true;
				}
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
		
		if(gameLogic.BetAcceptFlag == true)
		{
			if(gameLogic.rebetButton.active)
			{
				gameLogic.ShowTweenLabel("Please Click on Rebet button");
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

	[ContextMenu("ChangeLabel")]
	void	ChangeLabel()
	{
		transform.GetComponentInChildren<Text>().text = gameObject.name;
	}

	/// <summary>
	/// These numeric values are sent to the server as the bet type, so they must not be renumbered.
	/// </summary>
	public enum BetType
	{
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

	}
	
}
