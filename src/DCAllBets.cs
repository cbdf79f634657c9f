/*
 * Turns clicks, touches and key presses on one roulette-table spot into placing or removing bets
 * on the controller that the current scene uses. Awake picks DCGameLogic when the loaded scene is
 * "DoubleChance" and DCTimerGameLogic otherwise, so only one controller field is assigned. Each
 * input handler branches on that same scene name. Placement goes through PlaceBet, which guards
 * with the controller's IsPlacingBet flag. It then runs a chain of early-return checks before
 * adding one bet or expanding a STREET or CORNER spot into ten numbered bets. A touch held for
 * half a second switches later placements into removal, and a right-click removes a bet directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DCAllBets : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {

	public bool bIsRed = true;

	/// <summary>
	/// Values are cast to int and passed to the controller as the bet type; STRAIGHT is 1 and the
	/// rest count up from it, so STREET is 3 and CORNER is 4.
	/// </summary>
	public enum BetType : int {
		OTHER = 0,
		STRAIGHT = 1,
		SPLIT,
		STREET,
		CORNER,
		LINE,
		ZERO,
		DOZEN,
        COLUMN,
        COLORUP
    }

	public BetType betType;
	
	/// <summary>
	/// Both limits are passed unchanged into each AddSFSBetObject and AddSFSBetObjectGroup call.
	/// </summary>
	public int maxBetLimit;
	public int minBetLimit;
	
	

	/// <summary>
	/// Set from the GameObject name in Start and used as the position key; for STREET and CORNER
	/// spots the name must parse as an integer.
	/// </summary>
	private string betPos; 

	public Collider thisCollider;
	private bool m_bPressed = false;
    private bool m_bRemoveBet = false;
    /// <summary>
    /// Seconds the current touch has been held; it is reset only when a touch ends.
    /// </summary>
    private float m_fTimer = 0;

    DCGameLogic gameLogic;
	DCTimerGameLogic gameLogicTimer;

	/// <summary>
	/// Either key places a bet, but only in frames with no active touch and while the controller
	/// reports no open window.
	/// </summary>
	public KeyCode KeyToDetect;
	public KeyCode KeyToDetect2;

	/// <summary>
	/// Only one of the two controller fields gets a value, chosen by scene name, and every later
	/// call uses that same test to pick it.
	/// </summary>
	private void Awake() {
		if(Application.loadedLevelName.Equals("DoubleChance")){
			gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<DCGameLogic>();
		}else{
			gameLogicTimer = GameObject.FindGameObjectWithTag("GameController").GetComponent<DCTimerGameLogic>();
		}
	}

	// Use this for initialization
	void Start() {
		betPos = this.gameObject.name;
		thisCollider = this.GetComponent<Collider>();
	}

	

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Right)
		{

			OnRightClick();
		}
	}
	/// <summary>
	/// Removes the bet at this spot once the wheel, refresh, rebet and chip checks pass; the timer
	/// scene also requires BetAcceptFlag.
	/// </summary>
	void OnRightClick()
	{
		
			if(Application.loadedLevelName.Equals("DoubleChance")){

				if (gameLogic.isWheelRotating) {
					gameLogic.ShowTweenLabel("Please wait");
					return;
				}

                if (gameLogic.isRefreshChips)
                {
                    gameLogic.ShowTweenLabel("Accept Refresh Amount");
                    return;
                }

                if (gameLogic.rebetButton.activeSelf){
					gameLogic.ShowTweenLabel("Please Click on Rebet button");
					return;
				}

				if (gameLogic.getDBalance() <= 0) {
					gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
				}
				if (gameLogic.BetAmt() == 0) {
					gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
					return;
				} else {

					// RIGHT-CLICK PERFORM BET REMOVAL
					gameLogic.RemoveBet((int)betType, betPos);
				}
				
			}else{
				if (gameLogicTimer.BIsWheelRotating()) {
					gameLogicTimer.ShowAlert("Please wait");
					return;
				}
				if(gameLogicTimer.isRefreshChips)
				{
					gameLogicTimer.ShowAlert("Accept Refresh Amount");
					return;
				}
				if (!gameLogicTimer.BetAcceptFlag) {
					gameLogicTimer.ShowAlert("No More Play Please");
					return;
				}
				if (gameLogicTimer.rebetButton.active){
					gameLogicTimer.ShowAlert("Please Click on Rebet button");
					return;
				}
				if (gameLogicTimer.getDBalance() <= 0) {
					gameLogicTimer.ShowAlert("Insufficient Balance To Place Bet ");
				}
				
				if (gameLogicTimer.BetAmt() == 0) {
					gameLogicTimer.ShowAlert("Please select a Chip before placing bets!");
					return;
				} else {
					// RIGHT-CLICK PERFORM BET REMOVAL
					gameLogicTimer.RemoveBet((int)betType, betPos);
				}
				
				

			}
	}
	public void OnPointerExit(PointerEventData eventData) {

			if (Application.loadedLevelName.Equals("DoubleChance")){
				gameLogic.hideToolTip();
			}
			else{
				gameLogicTimer.hideToolTip();

		}
		
	}

	public void OnPointerEnter(PointerEventData eventData) {
		

			if (Application.loadedLevelName.Equals("DoubleChance")) {
				gameLogic.showToolTip ((int)betType, betPos, this.transform.position);
			} else {
				// In the timer scene the tooltip is not shown while the rebet button is active.
				if (!gameLogicTimer.rebetButton.active) {
					gameLogicTimer.showToolTip ((int)betType, betPos, this.transform.position);
				}
			}
	}
	
	// Update is called once per frame
	void Update() {
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);


			// A new touch clears removal mode, so each touch starts out as a placement.
			if (touch.phase == TouchPhase.Began) {
				m_bPressed = true;
				m_bRemoveBet = false;
            }
            // Lifting the finger stops the hold, and the next touch clears the long-press state,
            // so a later short tap places a bet again.
            if (touch.phase == TouchPhase.Ended) {
				m_bPressed = false;
				m_fTimer = 0;
			}
			if (m_bPressed) {
				m_fTimer += Time.deltaTime;
				// Only the first touch is tracked. For example, at 60 frames per second each frame
				// adds about 0.0167 s, so about 30 held frames reach the 0.5 s threshold.
				if (m_fTimer >= 0.5f) {
					m_bRemoveBet = true;
				}
			}
		}
		else if (Input.GetKeyDown(KeyToDetect) || Input.GetKeyDown(KeyToDetect2))
		{
			if (Application.loadedLevelName.Equals("DoubleChance")){
				if(!gameLogic.isWindowopend)
					PlaceBet();
			}else{
				if(!gameLogicTimer.isWindowopend)
					PlaceBet();
			}

		}
	}

    public void OnClick()
    {
        PlaceBet();
    }

	/// <summary>
	/// IsPlacingBet is stored on the controller rather than here, and it is cleared as soon as the
	/// synchronous placing call returns.
	/// </summary>
	private void PlaceBet() {

			if(Application.loadedLevelName.Equals("DoubleChance")){
				if (gameLogic.IsPlacingBet) {
					return;
				}
				gameLogic.IsPlacingBet = true;
				DCPlacingBet();

				gameLogic.IsPlacingBet = false;
			}else{
				if (gameLogicTimer.IsPlacingBet)
					return;
				gameLogicTimer.IsPlacingBet = true;
				DCTimerPlacingBet();
				gameLogicTimer.IsPlacingBet = false;
			}
	}

	private void DCPlacingBet(){
		if (gameLogic.isWheelRotating) {
			gameLogic.ShowTweenLabel("Please wait");
			return;
		}

        if (gameLogic.isRefreshChips)
        {
            gameLogic.ShowTweenLabel("Accept Refresh Amount");
            return;
        }

        if (gameLogic.rebetButton.activeSelf){
			gameLogic.ShowTweenLabel("Please Click on Rebet button");
			return;
		}

        // With a zero or negative balance only removal mode continues past this point; the chip
        // check below still applies to removal.
        if (gameLogic.getDBalance() <= 0) {
			gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
			if (!m_bRemoveBet)
				return;
		}

		if (gameLogic.BetAmt() == 0) {
			gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
			return;
		}

        // Removal is handled before the table-limit check, so a held touch can remove bets even
        // when the table maximum has been reached.
        if (m_bRemoveBet) {
            gameLogic.RemoveBet((int)betType, betPos);
            return;
        }

        if (gameLogic.BIsWheelRotating() || gameLogic.BIsTableMaxBetLimit())
            return;

        // int.Parse throws if this spot's name is not a plain integer.
        if (betType == BetType.STREET || betType == BetType.CORNER)
        {
            generateGroupBet((int)betType, int.Parse(betPos));
            return;
        }
        // PLACE A BET IF PERFORM BET REMOVAL FLAG ISN'T SET
        gameLogic.AddSFSBetObject((int)betType, betPos, this.transform.position, ref thisCollider,minBetLimit,maxBetLimit);
    }

    /// <summary>
    /// Expands one group spot into ten numbered positions. For example, STREET at 3 gives 30 to 39,
    /// and CORNER at 3 gives 3, 13 and so on up to 93.
    /// </summary>
    private void generateGroupBet(int bettype, int betpos)
    {
        int[] numToGenenrate = new int[10];
        int number = 0;
        int groupbetType = bettype;
        if (bettype==(int)BetType.STREET) {

            for (int i = 0; i < 10; i++)
            {
                number = betpos * 10 + i;
                numToGenenrate[i] = number;

            }
        }else if (bettype == (int)BetType.CORNER)
        {

            for (int i = 0; i < 10; i++)
            {
                number = i * 10 + betpos;
                numToGenenrate[i] = number;

            }
        }
        printNumbers(numToGenenrate, groupbetType);
    }
    /// <summary>
    /// Each number is turned into its string name to look up that spot's collider. The bet is then
    /// added with this spot's own bet type and transform position, so all ten bets share one
    /// origin.
    /// </summary>
    void printNumbers(int[] numbers, int groupbetType)
    {
        Collider c = new Collider();
        if (Application.loadedLevelName == "DoubleChance")
        {
            for (int i = 0; i < numbers.Length; i++)
            {
                if (groupbetType == (int)BetType.STREET || groupbetType == (int)BetType.CORNER)
                {
                    c = gameLogic.getColliderByName(numbers[i].ToString());
                }
                gameLogic.AddSFSBetObjectGroup((int)betType, numbers[i].ToString(), this.transform.position, ref c, minBetLimit, maxBetLimit);
                
            }
        }
        else
        {
            for (int i = 0; i < numbers.Length; i++)
            {


                if (groupbetType == (int)BetType.STREET || groupbetType == (int)BetType.CORNER)
                {
                    c = gameLogicTimer.getColliderByName(numbers[i].ToString());
                }
                gameLogicTimer.AddSFSBetObjectGroup((int)betType, numbers[i].ToString(), this.transform.position, ref c, minBetLimit, maxBetLimit);
            }
        }
    }

	private void DCTimerPlacingBet(){
		if (gameLogicTimer.BIsWheelRotating()) {
			gameLogicTimer.ShowAlert("Please wait");
			return;
		}
		if(gameLogicTimer.isRefreshChips)
		{
			gameLogicTimer.ShowAlert("Accept Refresh Amount");
			return;
		}
		// Unlike the untimed scene, placement here is refused once the timer controller stops
		// accepting bets.
		if (!gameLogicTimer.BetAcceptFlag) {
			gameLogicTimer.ShowAlert("No More Play Please");
			return;
		}

		if (gameLogicTimer.rebetButton.active){
			gameLogicTimer.ShowAlert("Please Click on Rebet button");
			return;
		}

		if (gameLogicTimer.getDBalance() <= 0) {
			gameLogicTimer.ShowAlert("Insufficient Balance To Place Bet ");
			if (!m_bRemoveBet)
				return;
		}

		if (gameLogicTimer.BetAmt() == 0) {
			gameLogicTimer.ShowAlert("Please select a Chip before placing bets!");
			return;
		}

		if (m_bRemoveBet) {

			gameLogicTimer.RemoveBet((int)betType, betPos);
			return;
		}

		if (gameLogicTimer.BIsWheelRotating() || gameLogicTimer.BIsTableMaxBetLimit())
			return;

        if (betType == BetType.STREET || betType == BetType.CORNER)
        {
            generateGroupBet((int)betType, int.Parse(betPos));
            return;
        }

        // PLACE A BET IF PERFORM BET REMOVAL FLAG ISN'T SET
        gameLogicTimer.AddSFSBetObject((int)betType, betPos, this.transform.position, ref thisCollider,minBetLimit,maxBetLimit);
    }
    /// <summary>
    /// Waits one second and then disables this spot's collider; it runs only when started as a
    /// coroutine.
    /// </summary>
    IEnumerator TurnOffCollider()
    {
        yield return new WaitForSeconds(1);
        this.thisCollider.enabled = false;

    }
    /// <summary>
    /// Runs from the component's context menu in the editor and writes the object name into the
    /// child Text, the same name that Start stores as betPos.
    /// </summary>
    [ContextMenu("ChangeLabel")]
	void ChangeLabel() {
		this.transform.GetComponentInChildren<Text>().text = this.gameObject.name;
	}
}
