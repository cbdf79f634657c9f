/*
 * Adds or removes a bet on one spot of a dice colour table when the spot is clicked. Update
 * watches the first touch, and a touch held for 0.5 seconds or more sets a flag. The next OnClick
 * then removes the bet instead of adding one. Both paths need game-play state, a selected chip
 * amount and dice that are not rotating. RCRemoveBet removes a bet without the hold.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;
using System.Collections;

public class DiceColorAllBets : MonoBehaviour
{
	#region Variables

	/// <summary>
	/// STRAIGHT is value 0, so the bet type sent to the game logic is 1.
	/// </summary>
	public enum BetType {STRAIGHT};
	
	public BetType betType;
	public int maxBetLimit;
	private NetworkManager networkManager;
	private DiceColorLogic gameLogic;
	public string betPos;
	int betTypes;
	Collider thisCollider;
	
	private bool m_bPressed;
	private bool m_bRemoveBet;
	private float m_fTimer;
	#endregion


	private void Awake()
	{	
		gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<DiceColorLogic>();
	}
	

	// Use this for initialization
	private void Start () 
	{
		networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
		thisCollider = GetComponent<Collider>();

	}
	
		
	public void OnClick()
	{
		if(networkManager.getGamePlayState)
		{

			if(gameLogic.BetAmt() == 0)
			{
				gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
				return;
			}
			
			if(m_bRemoveBet)
			{
				if(gameLogic.BIsDiceRotating())
				{
					gameLogic.ShowTweenLabel("Please wait");
					return;
				}
				
				if(gameLogic.BetAmt() == 0)
				{
					gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
					return;
				}
				
				gameLogic.RemoveBet((int)betType + 1, betPos);
			}
			else
			{
				if(gameLogic.BIsDiceRotating() || gameLogic.BIsTableMaxBetLimit())
					return;
				
				betTypes = (int)betType;
				
				// The collider goes by ref, so the game logic may change this component's collider
				// field.
				gameLogic.AddSFSBetObject(betTypes+1, betPos, transform.position, ref thisCollider, maxBetLimit);
			}
		
		
		}

	}
	

	private void Update()
	{
		
		//Mobile Input
		
		if(Input.touchCount > 0)
		{
			Touch t = Input.GetTouch(0);
			
			// A new touch clears the remove flag, so a short tap adds a bet.
			if(t.phase ==  TouchPhase.Began)
			{
				m_bPressed = true;
				m_bRemoveBet = false;
			}
			
			if(t.phase== TouchPhase.Ended)
			{
				m_bPressed = false;
				// The remove flag is not cleared on release, so a click that fires as the touch
				// ends still sees it.
				m_fTimer = 0;
			}
			
			if(m_bPressed)
			{
				m_fTimer +=Time.deltaTime;
				// Time adds up each frame, so at 60 fps about 30 frames of holding reach the 0.5
				// second threshold.
				if(m_fTimer >= 0.5f)
				{
					m_bRemoveBet = true;
				}
			}
		}
	}
	

	#region CoRoutines


	private IEnumerator TurnOffCollider()
	{
		yield return new WaitForSeconds (1);
		thisCollider.enabled = false;
	}

	#endregion
	
	[ContextMenu("ChangeLabel")]
	private void ChangeLabel()
	{
		// Run from the editor's context menu, this copies the object's name into its child label.
		transform.GetComponentInChildren<Text>().text = gameObject.name;
	}

	public void RCRemoveBet()
	{
		if(gameLogic.BIsDiceRotating())
		{
			gameLogic.ShowTweenLabel("Please wait");
			return;
		}
		
		if(gameLogic.BetAmt() == 0)
		{
			gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
			return;
		}
		
		gameLogic.RemoveBet((int)betType + 1, betPos);
	}
}
