/*
 * Turns input on one betting region of a wheel-game table into bet placement or removal on one of
 * two controllers. The controller is found on the object tagged GameController and chosen by
 * whether the loaded level is "TripleWheel". Awake fetches only that one controller, so nearly
 * every method branches on the level name the same way; getTotalBetAmount instead tests whether
 * the timer controller is set. PlaceBet brackets PlacingBet or TimerPlacingBet with the
 * controller's IsPlacingBet flag; these run status checks, then remove the bet, expand a row or
 * column into ten positions, or add one bet. makeBetRandom and makeTripleRandom run similar
 * checks, clear this region's bet type and bet on distinct random numbers below 100, while touch
 * state tracked in Update decides whether the next placement removes instead.
 */
using UnityEngine;
using System;

public class TripleWheelBets : MonoBehaviour, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler, UnityEngine.EventSystems.IPointerClickHandler, IBetRegion
{
	/// <summary>
	/// Always cast to int before reaching a controller, so the numeric value of each member is what
	/// the controllers receive; reordering members changes those values.
	/// </summary>
	public enum BetType
	{
		DEFAULT = 0,
		NONE,
		INNER , 
		COMBO,
		ROW,
		COL,
        TRIPLE,
        TRIPLEROW,
        TRIPLECOL,
	}

	public BetType betType = BetType.DEFAULT;
	/// <summary>
	/// Both limits go unchanged into every AddSFSBetObject, AddSFSBetObjectGroup and
	/// SBetObjectGroup call; this class never compares amounts against them itself.
	/// </summary>
	public int maxBetLimit;
	public int minBetLimit;
	
	/// <summary>
	/// Copied from the GameObject name in Start; for ROW, COL, TRIPLEROW and TRIPLECOL it goes
	/// through Int32.Parse, so those regions need an integer name such as "3" or a FormatException
	/// follows.
	/// </summary>
	string betPos;
	/// <summary>
	/// Replaced in Start by the attached Collider and passed by ref, so a controller call can
	/// reassign it.
	/// </summary>
	public Collider thisCollider;
	
	// Use this for initialization
	void Awake()
	{

        // Only the matching controller field is assigned; the other stays null, so later code must
        // take the same level-name branch. If no GameController-tagged object exists, GetComponent
        // is called on null and throws.
        if (Application.loadedLevelName.Equals("TripleWheel"))
        {
            gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<TripleWheelGameLogic>();
        } else
        {
            gameLogicTimer = GameObject.FindGameObjectWithTag("GameController").GetComponent<TripleWheelTimerLogic>();
        }
	}

	void Start()
	{
        
        betPos = gameObject.name;
		thisCollider = GetComponent<Collider>();
        
    }
	
	public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
	{
		// Only the right button acts here; left-click placement arrives through OnClick or the
		// keys read in Update.
		if (eventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Right)
          {
            OnRightClick();
          }

      }

    /// <summary>
    /// Checks run in order and the first blocking one returns after its message; if all pass, the
    /// bet on this type and position is removed. The timer branch also needs BetAcceptFlag, while
    /// the TripleWheel branch returns silently during autowaittime.
    /// </summary>
    void OnRightClick()
    {

		if (Application.loadedLevelName.Equals("TripleWheel"))
		{
            if(gameLogic.autowaittime)
            {
                return ;
            }
			if(gameLogic.isWheelRotating) {       
				gameLogic.ShowTweenLabel("Please wait");
				return;     		
			}
			if(gameLogic.isRefreshChips) {
				gameLogic.ShowTweenLabel("Accept Refresh Amount");
				return;
			}
			if(gameLogic.rebetButton.active) {
				gameLogic.ShowTweenLabel("Please Click on Repeat button");
				return;
			}
			if(gameLogic.getDBalance() <=0){
				gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
				}

         	if (gameLogic.BetAmt() == 0)
			{
			 	gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
			 	return;
			}
			gameLogic.RemoveBet((int) betType, betPos);
		}
		else
		{
			if(gameLogicTimer.BIsWheelRotating()){
				gameLogicTimer.ShowAlert("Please wait");
				 return;	
			}
			if(gameLogicTimer.isRefreshChips) {
				gameLogicTimer.ShowAlert("Accept Refresh Amount");
				return;
			}
			if(!gameLogicTimer.BetAcceptFlag) {
				gameLogicTimer.ShowAlert("No More Play Please");
				return;
			}
			if(gameLogicTimer.rebetButton.active) {
				gameLogicTimer.ShowAlert("Please Click on Repeat button");
				return;
			}
			if(gameLogicTimer.getDBalance() <=0){
				gameLogicTimer.ShowAlert("Insufficient Balance To Place Bet ");
				}

			if (gameLogicTimer.BetAmt() == 0)
			{
				gameLogicTimer.ShowAlert("Please select a Chip before placing bets!");
				return;
			}
			gameLogicTimer.RemoveBet((int) betType, betPos);
		}
    }
	
	/// <summary>
	/// Branches on the timer reference via Unity's object-to-bool test, which is false when
	/// unassigned, rather than on the level name.
	/// </summary>
	public double getTotalBetAmount() {
		if (gameLogicTimer) {
			return gameLogicTimer.getValueChipValueOnThisRegion ((int)betType, ref thisCollider);
		} else {
			return gameLogic.getValueChipValueOnThisRegion ((int)betType, ref thisCollider);
		}
	}
	
	
	public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData )
	{

       	GlobalToolTip.instance.hideToolTip(); 
	}
	
	public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
	{
		GlobalToolTip.instance.showToolTip(this, (int)betType, betPos, eventData.position);
	}

    /// <summary>
    /// m_bPressed is true while the first touch is held, m_fTimer adds up its hold time, and
    /// m_bRemoveBet turns true once that reaches 0.5 seconds. m_bRemoveBet is cleared only when a
    /// new touch begins, so after a long press it stays true and the next placement removes instead
    /// of adding.
    /// </summary>
    bool m_bPressed = false;
    bool m_bRemoveBet = false;
    float m_fTimer = 0.0f;

    TripleWheelGameLogic gameLogic;
    TripleWheelTimerLogic gameLogicTimer;

    public KeyCode KeyToDetect;
    public KeyCode KeyToDetect2;

    /// <summary>
    /// Reads only touch index 0 whatever its screen position, so every region instance tracks the
    /// same touch; at 60 fps (about 0.0167 s per frame) roughly 30 held frames set m_bRemoveBet.
    /// Keys are checked only while no touch is down.
    /// </summary>
    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0); // get the touch
            if (touch.phase == TouchPhase.Began) //check for the first touch
            {
                m_bPressed = true;
                m_bRemoveBet = false;
            }
            if (touch.phase == TouchPhase.Ended)
            { 
                m_bPressed = false;
                m_fTimer = 0.0f;
            }
            if (m_bPressed == true)
            {
                m_fTimer = m_fTimer + Time.deltaTime;
                if (m_fTimer >= 0.5f)
                {
                    m_bRemoveBet = true;
                } 
            }
        }
        else
        {
            // Each region whose KeyToDetect or KeyToDetect2 matches places its bet, unless the
            // controller reports an open window through isWindowopend.
            if (Input.GetKeyDown(KeyToDetect) || Input.GetKeyDown(KeyToDetect2))
            {
                if (Application.loadedLevelName.Equals("TripleWheel"))
                {
					if(!gameLogic.isWindowopend){
						PlaceBet ();
						}

				}
                else
                {
					if(!gameLogicTimer.isWindowopend){
					
						PlaceBet ();
                   
					}
                }
                
            }
        }
    }

	/// <summary>
	/// Places first, then shows the tooltip at the mouse position instead of a pointer-event
	/// position.
	/// </summary>
	public void OnClick()
	{

		 PlaceBet();
		GlobalToolTip.instance.showToolTip(this, (int)betType, betPos, Input.mousePosition);
	}

	/// <summary>
	/// IsPlacingBet is set before the call and cleared after, so a nested PlaceBet during placement
	/// is skipped. If the inner call throws, for example on an unparsable betPos, the flag stays
	/// true and later placements are skipped too.
	/// </summary>
	void PlaceBet()
	{
        if (Application.loadedLevelName.Equals("TripleWheel"))
		{
            if(gameLogic.autowaittime)
            {
                return ;
            }
            if (gameLogic.IsPlacingBet == false)
			{		
				gameLogic.IsPlacingBet = true;
				PlacingBet();            
                gameLogic.IsPlacingBet = false;

            } 
		}
		else
		{
			if (gameLogicTimer.IsPlacingBet == false)
			{		
				gameLogicTimer.IsPlacingBet = true;
				TimerPlacingBet();            
				gameLogicTimer.IsPlacingBet = false;

			}  
			
		}
	}
	
	
	public void sendRandomBets (int val)
	{
		
	}

	/// <summary>
	/// val is how many random bets to place. Balance must cover BetAmt()*val, e.g. chip 10 with val
	/// 5 needs 50. When the total label is not blank, its parsed value plus that product must not
	/// exceed 300000, and double.Parse throws on non-numeric label text. Existing bets of this type
	/// are cleared before getRandomNumbers runs.
	/// </summary>
	public void makeBetRandom(int val){
			if (Application.loadedLevelName == "TripleWheel")
			{	
			
				if(gameLogic.isWheelRotating) {
					gameLogic.ShowTweenLabel("Please wait");     		
						return;     		
				}
				if(gameLogic.isRefreshChips) {
					gameLogic.ShowTweenLabel("Accept Refresh Amount");
					return;
				}
				if(gameLogic.rebetButton.active) {
					gameLogic.ShowTweenLabel("Please Click on Rebet button");
					return;
				}
				if(gameLogic.getDBalance() <=0){
					gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
				}

				if (gameLogic.BetAmt() == 0)
				{
					gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
					return;
				}
				if(gameLogic.getDBalance() < gameLogic.BetAmt()*val){
					gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
					return;
					}
				if(gameLogic.totalBetLabel.text.Trim().Length!=0 && (gameLogic.BetAmt()*val+ double.Parse(gameLogic.totalBetLabel.text)) > 300000){
					gameLogic.ShowTweenLabel("Bet Can't Be Placed As It Exceeds MaxBet");
					return;
					}
				
				gameLogic.clearAllBetsByType((int) betType);
				
			}
			else
			{
			
				if(gameLogicTimer.BIsWheelRotating()){
					gameLogicTimer.ShowAlert("Please wait");
					return;
				}
				if(gameLogicTimer.isRefreshChips) {
					gameLogicTimer.ShowAlert("Accept Refresh Amount");
					return;
				}
				if(!gameLogicTimer.BetAcceptFlag) {
					gameLogicTimer.ShowAlert("No More Play Please");
					return;
				}
				if(gameLogicTimer.rebetButton.active) {
					gameLogicTimer.ShowAlert("Please Click on Rebet button");
					return;
				}
				if(gameLogicTimer.getDBalance() <=0){
					gameLogicTimer.ShowAlert("Insufficient Balance To Place Bet ");
				}

				if (gameLogicTimer.BetAmt() == 0)
				{
					gameLogicTimer.ShowAlert("Please select a Chip before placing bets!");
					return;
				}
				if(gameLogicTimer.getDBalance() < gameLogicTimer.BetAmt()*val){
					gameLogicTimer.ShowAlert("Insufficient Balance To Place Bet ");
					return;
					}
				if(gameLogicTimer.totalBetLabel.text.Trim().Length!=0 && (gameLogicTimer.BetAmt()*val+ double.Parse(gameLogicTimer.totalBetLabel.text)) > 300000){
					gameLogicTimer.ShowAlert("Bet Can't Be Placed As It Exceeds MaxBet");
					return;
					}
				
				gameLogicTimer.clearAllBetsByType((int) betType);
			}
		getRandomNumbers(val);
		}
	
	/// <summary>
	/// Same checks and clearing as makeBetRandom; the collider lookup is chosen later by betType
	/// inside printNumbers, not by this method.
	/// </summary>
	public void makeTripleRandom(int val)
	{
	

			if (Application.loadedLevelName == "TripleWheel")
			{	
				
				if(gameLogic.isWheelRotating) {
					gameLogic.ShowTweenLabel("Please wait");     		
						return;     		
				}
				if(gameLogic.isRefreshChips) {
					gameLogic.ShowTweenLabel("Accept Refresh Amount");
					return;
				}
				if(gameLogic.rebetButton.active) {
					gameLogic.ShowTweenLabel("Please Click on Rebet button");
					return;
				}
				if(gameLogic.getDBalance() <=0){
					gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
				}

				if (gameLogic.BetAmt() == 0)
				{
					gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
					return;
				}
				if(gameLogic.getDBalance() < gameLogic.BetAmt()*val){
					gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
					return;
					}
				if(gameLogic.totalBetLabel.text.Trim().Length!=0 && (gameLogic.BetAmt()*val+ double.Parse(gameLogic.totalBetLabel.text)) > 300000){
					gameLogic.ShowTweenLabel("Bet Can't Be Placed As It Exceeds MaxBet");
					return;
					}
				
				gameLogic.clearAllBetsByType((int) betType);
				
			}
			else
			{
			
				if(gameLogicTimer.BIsWheelRotating()){
					gameLogicTimer.ShowAlert("Please wait");
					return;
				}
				if(gameLogicTimer.isRefreshChips) {
					gameLogicTimer.ShowAlert("Accept Refresh Amount");
					return;
				}
				if(!gameLogicTimer.BetAcceptFlag) {
					gameLogicTimer.ShowAlert("No More Play Please");
					return;
				}
				if(gameLogicTimer.rebetButton.active) {
					gameLogicTimer.ShowAlert("Please Click on Rebet button");
					return;
				}
				if(gameLogicTimer.getDBalance() <=0){
					gameLogicTimer.ShowAlert("Insufficient Balance To Place Bet ");
				}

				if (gameLogicTimer.BetAmt() == 0)
				{
					gameLogicTimer.ShowAlert("Please select a Chip before placing bets!");
					return;
				}
				if(gameLogicTimer.getDBalance() < gameLogicTimer.BetAmt()*val){
					gameLogicTimer.ShowAlert("Insufficient Balance To Place Bet ");
					return;
					}
				if(gameLogicTimer.totalBetLabel.text.Trim().Length!=0 && (gameLogicTimer.BetAmt()*val+ double.Parse(gameLogicTimer.totalBetLabel.text)) > 300000){
					gameLogicTimer.ShowAlert("Bet Can't Be Placed As It Exceeds MaxBet");
					return;
					}
				
				gameLogicTimer.clearAllBetsByType((int) betType);
			}
		getRandomNumbers(val);
	}
	
	/// <summary>
	/// Runs only with the TripleWheel controller assigned. The long-press removal is checked after
	/// the status checks, so it happens only when they pass. Group types end in generateGroupBet,
	/// and every other type adds one bet at this region's position.
	/// </summary>
	void PlacingBet()
	{
		if (gameLogic.isWheelRotating) {
			gameLogic.ShowTweenLabel("Please wait");     		
				return;     		
		}
		if(gameLogic.isRefreshChips) {
			gameLogic.ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		if(gameLogic.rebetButton.active) {
			gameLogic.ShowTweenLabel("Please Click on Rebet button");
			return;
		}
		if(gameLogic.getDBalance() <=0){
			gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
		}

         if (gameLogic.BetAmt() == 0)
		 {
		 	gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
		 	return;
		 }

        if (m_bRemoveBet)
        {
            gameLogic.RemoveBet((int)betType, betPos);
            return;
        }

		if (gameLogic.BIsWheelRotating ())    return;
		

		if (betType == BetType.ROW || betType == BetType.COL || betType == BetType.TRIPLEROW || betType == BetType.TRIPLECOL)
		{
			generateGroupBet((int)betType, Int32.Parse(betPos));
            return;
		}

        gameLogic.AddSFSBetObject((int)betType, betPos, transform.position, ref thisCollider, minBetLimit, maxBetLimit);
	}
	
	/// <summary>
	/// Builds ten positions from a single digit: ROW or TRIPLEROW with betpos 3 gives 30 to 39, and
	/// COL or TRIPLECOL with betpos 3 gives 3, 13, ... 93. maxBetCheckFlag is reset before
	/// printNumbers, whose placing loop stops once a controller sets it to true.
	/// </summary>
	private void generateGroupBet(int bettype, int betpos)
	{
		int[] array = new int[10];
		int groupbetType = bettype;
		if (bettype == (int)BetType.ROW || bettype == (int)BetType.TRIPLEROW)
		{
			for (int i=0; i<10; i++)
			{
				array[i] = betpos * 10 + i;
			}
		}
		else if (bettype == (int)BetType.COL || bettype == (int)BetType.TRIPLECOL)
		{
			for (int i=0; i<10; i++)
			{
				array[i] = i*10 + betpos;
			}
		}
		
		if (Application.loadedLevelName=="TripleWheel")
		{
			gameLogic.maxBetCheckFlag=false;
		} else
		{
			gameLogicTimer.maxBetCheckFlag=false;
		}
		printNumbers(array, groupbetType);
	}

  



	
	/// <summary>
	/// Timer-mode counterpart of PlacingBet that also needs BetAcceptFlag and stops when
	/// BIsTableMaxBetLimit reports true.
	/// </summary>
	void TimerPlacingBet()
	{
		
		if (gameLogicTimer.BIsWheelRotating ()) {
					gameLogicTimer.ShowAlert("Please wait");
					 return;	
				}
				if(gameLogicTimer.isRefreshChips) {
					gameLogicTimer.ShowAlert("Accept Refresh Amount");
					return;
				}
				if(!gameLogicTimer.BetAcceptFlag) {
					gameLogicTimer.ShowAlert("No More Play Please");
					return;
				}
				if(gameLogicTimer.rebetButton.active) {
					gameLogicTimer.ShowAlert("Please Click on Repeat button");
					return;
				}
				if(gameLogicTimer.getDBalance() <=0){
					gameLogicTimer.ShowAlert("Insufficient Balance To Place Bet ");
				}

				if (gameLogicTimer.BetAmt() == 0)
				{
					gameLogicTimer.ShowAlert("Please select a Chip before placing bets!");
					return;
				}

        if (m_bRemoveBet)
        {
            gameLogicTimer.RemoveBet((int)betType, betPos);
            return;
        }
		if ((gameLogicTimer.BIsWheelRotating ())||(gameLogicTimer.BIsTableMaxBetLimit()))	return;

		if (betType == BetType.ROW || betType == BetType.COL || betType == BetType.TRIPLEROW || betType == BetType.TRIPLECOL)
		{	
			Debug.Log("calling GENERATE method : "+betType+"\t betpos "+ betPos);
			generateGroupBet((int)betType, Int32.Parse(betPos));
			return;
		}
		Debug.Log("calling sfs method : "+betType);
		gameLogicTimer.AddSFSBetObject((int)betType, betPos, transform.position, ref thisCollider, minBetLimit, maxBetLimit);
	}
	
		
	
	/// <summary>
	/// Picks size distinct numbers in 0 to 99 by redrawing duplicates, e.g. draws 42, 42, 7, 90
	/// give {42, 7, 90} for size 3. Prefilling with -1 keeps 0 from counting as already chosen.
	/// Size 0 places nothing, sizes above 100 never finish, and a negative size throws at array
	/// creation.
	/// </summary>
	private void getRandomNumbers(int size)
	{
		int[] numbers = new int[size];
		int maxSize = 100;
		
		numbers = fillEmpty(numbers);
		
		// A new System.Random per call, using its default seed.
		System.Random rand = new System.Random();
		
		int i = 0;
		while (i < numbers.Length)
		{
			int num  = rand.Next(0, maxSize);
			
			if (isExist(numbers, num) == false)
			{
				numbers[i] = num;
				i++;
			}
		}
		
		printNumbers(numbers);
		
	}
	
	/// <summary>
	/// For each number, COMBO regions look up the collider with getColliderByName and all other
	/// types use getTripleColByName; the bet keeps this region's betType and transform position.
	/// </summary>
	private void printNumbers(int[] numbers)
	{
		if (Application.loadedLevelName == "TripleWheel")
		{
			for (int i=0; i< numbers.Length; i++)
			{	Collider Col;
				if (betType == BetType.COMBO)
				{
					 		Col = gameLogic.getColliderByName(""+numbers[i] );

				}
				else
				{
						 	Col = gameLogic.getTripleColByName(""+numbers[i] );

				}

				gameLogic.AddSFSBetObject((int)betType,""+numbers[i], transform.position, ref Col, minBetLimit, maxBetLimit);
				
			}
		} else
		{
			for (int i=0; i< numbers.Length; i++)
			{
				Collider Col;
				if (betType == BetType.COMBO)
				{
					 		Col = gameLogicTimer.getColliderByName(""+numbers[i] );   
				}
				else
				{
						 	Col = gameLogicTimer.getTripleColByName(""+numbers[i] );
				}
			
				gameLogicTimer.AddSFSBetObject((int)betType,""+numbers[i], transform.position, ref Col, minBetLimit, maxBetLimit);
           
			}
		}
		
	}

	/// <summary>
	/// ROW and COL use getColliderByName, the triple group types use getTripleColByName. The timer
	/// branch places through SBetObjectGroup instead of AddSFSBetObjectGroup.
	/// </summary>
	private void printNumbers(int[] numbers, int groupbetType)
	{
		if (Application.loadedLevelName == "TripleWheel")
		{
			for (int i = 0; i < numbers.Length; i++)
			{	Collider Col;
				if (groupbetType == (int)BetType.ROW || groupbetType == (int)BetType.COL)
				{
					Col = gameLogic.getColliderByName("" + numbers[i]);
				}
				else
				{Col = gameLogic.getTripleColByName ("" + numbers [i]);
				}
			}
			// maxBetCheckFlag is tested before each position, so once AddSFSBetObjectGroup sets it
			// the remaining positions of the row or column get no bet.
			for (int i = 0; i < numbers.Length && gameLogic.maxBetCheckFlag == false; i++)
			{	Collider Col;
				if (groupbetType == (int)BetType.ROW || groupbetType == (int)BetType.COL)
				{
					Col = gameLogic.getColliderByName("" + numbers[i]);
				}
				else
				{Col = gameLogic.getTripleColByName ("" + numbers [i]);
				}
			
				
				gameLogic.AddSFSBetObjectGroup((int)betType, ""+numbers[i], transform.position, ref Col, minBetLimit, maxBetLimit);
			}
		}
		else
		{
			for (int i = 0; i < numbers.Length; i++)
			{	Collider Col;
				if (groupbetType == (int)BetType.ROW || groupbetType == (int)BetType.COL)
				{
					Col = gameLogicTimer.getColliderByName("" + numbers[i]);
				}
				else
				{Col = gameLogicTimer.getTripleColByName ("" + numbers [i]);
				}
			}

			// Same early stop as the TripleWheel branch, driven by the timer controller's flag.
			for (int i = 0; i < numbers.Length && gameLogicTimer.maxBetCheckFlag == false; i++)
			{	Collider Col;
				if (groupbetType == (int)BetType.ROW || groupbetType == (int)BetType.COL)
				{
					Col = gameLogicTimer.getColliderByName("" + numbers[i]);
				}
				else
				{Col = gameLogicTimer.getTripleColByName ("" + numbers [i]);
				}
				
				gameLogicTimer.SBetObjectGroup((int)betType, ""+numbers[i], transform.position, ref Col, minBetLimit, maxBetLimit);
			}
		}
    }
	
	/// <summary>
	/// Fills in place and returns the same array; -1 lies outside the 0 to 99 draw range.
	/// </summary>
	private int[] fillEmpty(int[] numbers)
	{
		for (int i=0; i<numbers.Length; i++)
		{
			numbers[i] = -1;
		}
		
		return numbers;
	}
	
	/// <summary>
	/// Linear scan that stops at the first match, so each draw in getRandomNumbers costs up to size
	/// comparisons.
	/// </summary>
	private bool isExist(int[] numbers, int number)
	{
		bool flag = false;
		for (int i=0; i<numbers.Length && flag == false; i++)
		{
			if (numbers[i] == number) flag = true;
		}
		
		return flag;
	}
}
