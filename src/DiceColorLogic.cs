/*
 * Runs the client side of a three-dice colour betting round. The player picks a chip value, places
 * chips on bet regions and spins; the layout goes to the server, whose "MR" reply carries the
 * three faces, the win amount, the hand id and the new balance. Bets are kept in parallel as SFS
 * objects in allBets for the server and as betInfo entries in allBetsInfo for the chips on the
 * table, always at the same index. The balance is split into an integer part dBalance and a
 * fraction fractdBalance, debited locally as chips go down and replaced by the server figure when
 * the spin animation ends. After a result the chips stay on the table, and newBet and
 * bIsRebetNSpinOn make the next spin, bet or double charge that layout again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System;
using Sfs2X.Core;

public class DiceColorLogic : DiceColorManager
{
	/// <summary>
	/// Seconds elapsed in the current spin animation, compared against rotateTime.
	/// </summary>
	float st;
	public GameObject spinButton, clearButton, doubleButton;
	/// <summary>
	/// Full balance as a double; dBalance and fractdBalance below are its integer and fractional
	/// parts, and labels show their sum.
	/// </summary>
	double double_dBalance;

	/// <summary>
	/// arrivedBalance holds the server's "realchips" value from the result message until the spin
	/// animation ends and showDicesResult applies it.
	/// </summary>
	double dBalance, fractdBalance, arrivedBalance;
	public Text handIDText;
	public Text balanceLabel, paidAmt, winLabel, winScreenLabel, resultsLabel1,resultsLabel2,resultsLabel3,resultTotal,playerName;

	float rotateTime = 2.0f;
	string winAmt= "0";

	/// <summary>
	/// Set true whenever a chip is added and false when a spin starts; RemoveBet reads it to decide
	/// whether the remaining layout still has to be charged for a rebet.
	/// </summary>
	bool bIsnewBet=true;
	private bool bIsRebetNSpinOn, bIsRebet ;

	public bool checkFlag;
	/// <summary>
	/// Latest dice result: three face strings plus the total, filled by setResult and read by the
	/// animation and the history strip.
	/// </summary>
	string[] result = new string[4];
	public Transform Dice11, Dice22, Dice33;
	public Transform winScreen;

	bool isWindowopend = false;

	string loadLevelLabel = "DiceColor";

	private bool resultArrived;

	private int straightBetCount;
    
	/// <summary>
	/// Maximum number of distinct positions that may hold a bet of type 1 at the same time.
	/// </summary>
	static int _MaxStraightBets = 6;

	private ShowResults results;

	public AudioClip clipSound, SpinSounds;
	/// <summary>
	/// Rolling strip of past faces, three per round, so it holds nine rounds before
	/// highlightResultColors starts over from slot 0.
	/// </summary>
	string[] q = new string[27];
	public bool newBet;
	bool highlightClear;

	GameObject totalHighlights,resultShowers,facesHighlight;

	/// <summary>
	/// Comma-separated names of scene objects to highlight for the last result, or "none".
	/// </summary>
	string facesFlag ;

	bool individualMaxFlag,totalMaxFlag ;

	bool diceRotation;

	GameObject AlertBox,AlertLabel;

	public AudioClip trySound, winSound;

	int count;

	/// <summary>
	/// Balance from a refreshChips message that arrived while the dice were spinning;
	/// showDicesResult uses it instead of arrivedBalance.
	/// </summary>
	double tempDBalance;
	/// <summary>
	/// While true, betting, spinning, clearing, doubling and opening windows are refused until the
	/// refresh is accepted or a spin finishes.
	/// </summary>
	bool isRefreshChips;

	public GameObject otherScript;
	BingoAtlas bingoAtlas;

	/// <summary>
	/// Wires the scene before any round: registers the server response handler, creates empty bet
	/// containers, reads the balance after a short delay and hides the spin, clear and double
	/// buttons until a chip is placed.
	/// </summary>
	protected override void Start ()
	{ 
		Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
		results = GetComponent<ShowResults> (); 

		networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>(); 
		sfxServer = networkManager.SfxServer;

		bingoAtlas= otherScript.GetComponent<BingoAtlas>();

		// Every extension response goes to OnGameMoveResponse, which dispatches on the "cmd"
		// parameter.
		sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse); 

		maxTotalBetLimit =10000;

		allBets = new SFSArray ();
		allBetsInfo = new List<betInfo> ();

		StartCoroutine (GetBalance ());

		spinButton.SetActive (false); 	
		clearButton.SetActive (false);
		doubleButton.SetActive (false);

		bIsTableMaxBetLimit = false;

		playerName.text = networkManager.userID;
		handIDText.text = "---";

		m_gDisableClick=GameObject.FindGameObjectsWithTag("Disable");
		m_gBetRegion = GameObject.FindGameObjectsWithTag("BetRegion");
		
		m_gRulesWindow = GameObject.Find("RulesWindow");
		m_gMainCam=GameObject.Find("MainCamera");
		m_gRulesWindow.SetActive(false);

		GetComponent<AudioSource>().clip=clipSound;
		
		m_gHistory=GameObject.Find("HistoryWindow");
		m_gHistory.SetActive(false);
		
		// The result strip holds as many slots as there are Respawn-tagged objects, but each slot
		// is fetched by its name "1", "2", and so on, so the names must run from 1 to that count.
		resImageArray = new GameObject[GameObject.FindGameObjectsWithTag("Respawn").Length];
		for(int i = 0;i< resImageArray.Length;i++)
		{
			resImageArray[i]=GameObject.Find((i+1).ToString());
		}
		
		try{
		AlertBox = GameObject.Find ("AlertBox");
		AlertLabel=GameObject.Find ("AlertMsg");
		}
		catch (Exception e){}
				
		// The strip, face highlights and alert box start hidden; disableAll also hides the win and
		// try-again sprites.
		disableAll ();
		disableFaces ();
		hideAlertBox ();
		RefreshButton.SetActive(false);

	}

	/// <summary>
	/// Replaces the face digits in R1, R2 and R3 with colour names in place, so after this call the
	/// fields no longer hold digits; a value outside "1" to "6" is left unchanged.
	/// </summary>
	public void ShowHistroyColor()
	{
		if (R1 == "1") { R1 = "Yellow"; }
		else if (R1 == "2") { R1 = "Green"; }
		else if (R1 == "3") { R1 = "Black"; }
		else if (R1 == "4") { R1 = "Red"; }
		else if (R1 == "5") { R1 = "White"; }
		else if (R1 == "6") { R1 = "Blue"; }
		
		if (R2 =="1") { R2 ="Yellow"; }
		else if (R2 =="2") { R2 = "Green"; }
		else if (R2 =="3") { R2 = "Black"; }
		else if (R2 =="4") { R2 = "Red"; }
		else if (R2 =="5") { R2 = "White"; }
		else if (R2 =="6") { R2 = "Blue"; }
		
		if (R3 == "1") { R3 = "Yellow"; }
		else if (R3 =="2") { R3="Green" ;	}
		else if (R3  =="3") { R3 ="Black";  }
		else if (R3 =="4") { R3 ="Red";	 }
		else if (R3 =="5") { R3 ="White"; }
		else if (R3 =="6") { R3 ="Blue"; }
	}
	/// <summary>
	/// Same mapping as ShowHistroyColor, but each colour name is wrapped in a rich-text colour tag
	/// so a Text component draws it in that colour.
	/// </summary>
	public void ShowHistroyColor1()
	{
		if (R1 == "1") { R1 = "<color=#ffff00ff> Yellow </color>"; }
		else if (R1 == "2" ) { R1 = "<color=#008000ff> Green </color>" ; }
		else if (R1 == "3") { R1 = "<color=#000000ff> Black </color>"; }
		else if (R1 == "4") { R1 = "<color=#ff0000ff> Red </color>"; }
		else if (R1 == "5") { R1 = "<color=#ffffffff> White </color>"; }
		else if (R1 == "6")	{ R1 = "<color=#0000ffff> Blue </color>"; }
		
		if (R2 == "1") { R2 = "<color=#ffff00ff> Yellow </color>"; }
		else if (R2 == "2") { R2 = "<color=#008000ff> Green </color>"; }
		else if (R2 == "3") { R2 = "<color=#000000ff> Black </color>"; }
		else if (R2 == "4") { R2 = "<color=#ff0000ff> Red </color>" ; }
		else if (R2 == "5") { R2 = "<color=#ffffffff> White </color>"; }
		else if (R2 == "6") { R2 = "<color=#0000ffff> Blue </color>"; }
		
		if (R3 == "1") { R3 = "<color=#ffff00ff> Yellow </color>"; }
		else if (R3 == "2") { R3 = "<color=#008000ff> Green </color>"; }
		else if (R3 == "3") { R3 = "<color=#000000ff> Black </color>"; }
		else if (R3 == "4") { R3 = "<color=#ff0000ff> Red </color>";  }
		else if (R3 == "5") { R3 = "<color=#ffffffff> White </color>"; }
		else if ( R3 == "6") { R3 = "<color=#0000ffff> Blue </color>"; }
	}
	int flag=0;
	int countNo=0;
	public string R1,R2,R3;
	/// <summary>
	/// Appends one row per round to the five history columns. From the second row on, each column
	/// gets an extra newline first, so rows are separated by a blank line. countNo numbers the rows
	/// from 1, and the bet shown is totalBet at the time the result is displayed.
	/// </summary>
	public void HistoryContent()
	{
		countNo++;
		ShowHistroyColor();
		if (flag != 0)
		{
			m_lResultLabel.text += "\n";
			m_lPlayLabel.text += "\n";
			m_lWonLabel.text += "\n";
			m_lNoLabel.text += "\n";
			m_lHandIDLabel.text += "\n";
		}
		m_sResultPos = R1 +" " + R2 +" " + R3;
		m_lResultLabel.text += "\n" + m_sResultPos;
		m_lPlayLabel.text += "\n" + totalBet;
		m_lWonLabel.text += "\n" + m_sWon;
		m_lNoLabel.text += "\n" + countNo;
		m_lHandIDLabel.text += "\n" + m_sHandID;
		flag = 1;
	}
	public Text m_lResultLabel, m_lPlayLabel, m_lWonLabel, m_lNoLabel, m_lHandIDLabel;
	
	public string m_sResultPos, m_sWon ,m_sHandID;
	
	/// <summary>
	/// History and rules windows are mutually exclusive: opening one closes the other, and
	/// isWindowopend also turns off the keyboard shortcuts in Update.
	/// </summary>
	public void ShowHistory()
	{
		if (bIsDiceRotating) {
			ShowTweenLabel ("Dice Rotating");
			return;
		}
		if (isRefreshChips) {
			ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		if ( isWindowopend)
        HideRules();
		isWindowopend = true;
		m_gHistory.SetActive(true);
	}
	
	public void HideHistory()
	{
		m_gHistory.SetActive(false);
		isWindowopend=false;
	}
	
	public void ShowRules()
	{
		if (bIsDiceRotating) {
			ShowTweenLabel ("Dice Rotating");
			return;
		}
		if (isRefreshChips) {
			ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		if(isWindowopend)
        HideHistory();
		isWindowopend = true;
		m_gRulesWindow.SetActive(true);
	}
	
	public void HideRules()
	{
		m_gRulesWindow.SetActive(false);
		isWindowopend=false;
	}

	/// <summary>
	/// Re-enables the buttons under objects tagged Disable and shows every bet region; DisableClick
	/// is its exact inverse.
	/// </summary>
	void EnableClick()
	{
		foreach(GameObject g in m_gDisableClick)
		{
			foreach(Button b in g.GetComponentsInChildren<Button>())
			b.enabled=true;
		}
		
		foreach(GameObject g in m_gBetRegion)
		{
			g.SetActive(true);
		}
		
	}
	private GameObject[] m_gDisableClick,m_gBetRegion;
	
	private GameObject m_gRulesWindow , m_gMainCam;
	
	GameObject m_gHistory;
	
	void DisableClick()
	{
		foreach(GameObject g in m_gDisableClick)
		{
			foreach(Button b in g.GetComponentsInChildren<Button>())
			b.enabled=false;
		}
		
		foreach(GameObject g in m_gBetRegion)
		{
			g.SetActive(false);
		}
		
	}

	public Button[] buttons;
	

	void ClearAll()
	{
		count=0;
	}

	/// <summary>
	/// Writes the three new faces into the next three slots of q, wrapping to slot 0 once 27 slots
	/// are used. For example, after nine rounds count is 27; on the tenth round it resets, faces go
	/// to q[0..2], count becomes 3 and only the first three images are shown.
	/// </summary>
	void highlightResultColors()
	{

		
		if(count>=27)
		{
			ClearAll();
		}

		 q[count] = getResult ()[0];
		 q[count+1] = getResult ()[1];
		 q[count+2] = getResult ()[2];
		count+=3;

		 disableAll ();

		 enableColors ();

	}
	
	/// <summary>
	/// Maps a face digit to the tint of its strip image; int.Parse throws on non-numeric text, and
	/// enableColors swallows that.
	/// </summary>
	Color getColor(string c){
		Color clr=new Color(196.0f,196.0f,196.0f,1.0f);
		
		switch(int.Parse(c))
		{   
		case 1:
			clr = Color.yellow;
			break;
		case 2:
			clr = Color.green;
			break;
		case 3:
			clr = Color.black;
			break;
		case 4:
			clr = Color.red;
			break;
		case 5:
			clr = new Color(204.0f,204.0f,204.0f);
			break;
		case 6:
			clr = Color.blue;
			break;
		}
		return clr;
	}
	
	/// <summary>
	/// Shows the first count strip images, each tinted by its stored face; any exception stops the
	/// loop and leaves the remaining images hidden.
	/// </summary>
	void enableColors(){

		try {

			for (int i = 0; i<count; i+=3){
				resultShowers = resImageArray [i];
				resultShowers.GetComponent<Image> ().color = getColor (q [i]);
				resultShowers.SetActive (true);
				resultShowers = null;

				resultShowers = resImageArray [i + 1];
				resultShowers.GetComponent<Image> ().color = getColor (q [i + 1]);
				resultShowers.SetActive (true);
				resultShowers = null;

				resultShowers = resImageArray [i + 2];
				resultShowers.GetComponent<Image> ().color = getColor (q [i + 2]);
				resultShowers.SetActive (true);

			}
		} catch (Exception e) {

		}
	}
	
	/// <summary>
	/// Hides every strip image and both result sprites; highlightResultColors calls it before
	/// redrawing the strip.
	/// </summary>
	void disableAll(){
		try{
			for (int i = 0; i < resImageArray.Length; i++){
				if (resImageArray [i].activeInHierarchy){
					resImageArray [i].SetActive(false);
				} 
			}
			
			tryAgainSprite.enabled = false;
			youWinSprite.enabled = false;
			
		}
		catch(Exception e){}
	}
	
	/// <summary>
	/// Turns off the highlight images on the objects named face1 to face6.
	/// </summary>
	void disableFaces(){
		string face="face";
		try{
			for (int i = 1; i<=6; i++){
				GameObject.Find(face+(i).ToString()).GetComponent<Image> ().enabled = false;
			} 
			
		}
		catch(Exception e){}
	}

	public GameObject[] resImageArray;

    

	/// <summary>
	/// Keyboard shortcuts: C clears, D doubles and Enter or keypad Enter spins, each only when no
	/// window is open and the matching button is currently shown.
	/// </summary>
	void Update ()
	{
		if(!isWindowopend){
		if (Input.GetKeyDown(KeyCode.C))
		{
			if(clearButton.active){
				ClearAllBet ();
			}
		}
		}
		if(!isWindowopend){
		if (Input.GetKeyDown (KeyCode.D)){

			if(doubleButton.active){
				DoubleBet ();
			}
		}}

		if(!isWindowopend){
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)){
				if(spinButton.active){
					StartDiceRotation ();
				}
			}
		}



	}


	/// <summary>
	/// Runs when the spin animation ends. It snaps the dice to the server faces, shows the result,
	/// then takes the balance either from the result message or from a refresh that arrived during
	/// the spin. For example, 250.75 gives dBalance 250 and fractdBalance 0.75.
	/// </summary>
	void showDicesResult ()
	{

		string[] result = getResult ();
		// Faces 1 and 6 are reached by turning about the X axis, the others about the Y axis,
		// using the angle from getDicePostion.
		Dice11.transform.rotation = Quaternion.AngleAxis (getDicePostion (result [0]), result [0].Equals ("1") || result [0].Equals ("6") ? Vector3.right : Vector3.up);
		Dice22.transform.rotation = Quaternion.AngleAxis (getDicePostion (result [1]), result [1].Equals ("1") || result [1].Equals ("6") ? Vector3.right : Vector3.up);
		Dice33.transform.rotation = Quaternion.AngleAxis (getDicePostion (result [2]), result [2].Equals ("1") || result [2].Equals ("6") ? Vector3.right : Vector3.up);

        ShowResult(result[0], result[1], result[2], result[3]);

		// Remembering the total just played lets a later bet or spin re-charge the same layout.
		prevBetTotal = totalBet;
		if (!isRefreshChips) {
			double_dBalance = arrivedBalance;
			
			dBalance = (int)double_dBalance;
			fractdBalance = double_dBalance - dBalance;
		}  else {
			double_dBalance = tempDBalance;
			dBalance = (int)double_dBalance;
			fractdBalance = double_dBalance - dBalance;
			tempDBalance = 0;
			isRefreshChips = false;
		}
		
		handIDText.text = m_sHandID;
		
		balanceLabel.text = " " + (dBalance + fractdBalance);
        diceRotation = false;
		// Marks the chips left on the table as a pending rebet, so StartDiceRotation debits
		// totalBet again before sending.
		bIsRebetNSpinOn = true;

	}
	
	/// <summary>
	/// Returns the turn in degrees that brings a face up: 1 and 5 give 270, 2 and 6 give 90, 3
	/// gives 180 and 4 gives 0. Surrounding spaces are trimmed; null or any other text gives -1.
	/// </summary>
	public int getDicePostion (string res)
	{ int dicePosition = -1;
		if (res != null) {
            res = res.Trim();
			if (res == "1") {
				dicePosition = 270;
			}
			else if (res.Equals ("2")) {
				dicePosition = 90;
			} else if (res.Equals ("3")) {
				dicePosition = 180;
			} else if (res.Equals ("4")) {
				dicePosition = 0;
			} else if (res.Equals ("5")) {
				dicePosition = 270;
			} else if (res.Equals ("6")) {
				dicePosition = 90;
			}
		} else {
			dicePosition = -1;

		}
		return dicePosition;
	}

	#region Overrided Methods
	public override double BetAmt ()
	{
		return betAmt;
	}
	
	public override bool BIsDiceRotating ()
	{
		return diceRotation;
	}
	
	public override bool BIsTableMaxBetLimit ()
	{
		return bIsTableMaxBetLimit;
	}
	
	/// <summary>
	/// Handles server replies, but only while the DiceColor scene is loaded. "MR" carries a spin
	/// result, "refreshChips" carries extra chips, and "comment" is read without effect.
	/// </summary>
	protected override void OnGameMoveResponse (BaseEvent evt)
	{
		ISFSObject resObj;
		string cmd = (string)evt.Params ["cmd"];
		resObj = (SFSObject)evt.Params ["params"];
		
		if (cmd == "MR") {
			if (Application.loadedLevelName == loadLevelLabel) {
				
				string[] k = resObj.GetKeys ();
				string result1 = resObj.GetUtfString ("dice1result");
				string result2 = resObj.GetUtfString ("dice2result");
				string result3 = resObj.GetUtfString ("dice3result");
				string total = resObj.GetUtfString ("dicestotal");
				try{
				// If reading the faces flag throws, it falls back to "none", which
				// HighlighteResult treats as nothing to highlight.
				facesFlag = resObj.GetUtfString ("facesflag");
				}catch(Exception e){facesFlag="none";}
					for (int i = 0; i < k.Length; i++) {
						
					}
				
				winAmt = resObj.GetUtfString ("winamount");
				try {
					dBalance = 0;
					
					fractdBalance = 0;
					// The animation starts only if the balance parses. It works even though
					// setResult runs after it, because rotateDice reads the result only once its
					// two-second loop has finished.
					arrivedBalance = double.Parse (resObj.GetUtfString ("realchips"));
					StartCoroutine (rotateDice ());
				} catch (Exception ex) {
					
					// A balance that fails to parse leaves dBalance at -1 and starts no spin
					// animation.
					dBalance = -1;
				}
				
				try {
					string k1 = resObj.GetUtfString ("handid");
					// An empty hand id is replaced by a dashed placeholder so the label is never
					// blank.
					if (k1 != "") {
						m_sHandID = k1;
					} else {
						m_sHandID = "-----";
					}
					
					
				} catch (Exception ex) {
				}
				setResultArrived (true);
				setFacesFlag (facesFlag);
				setResult (result1, result2, result3, total);
				
				setResultArrived (false);
				// R1 to R3 keep the raw digits here; HistoryContent later turns them into colour
				// names.
				R1=result1;
				R2=result2;
				R3=result3;

			}
		}
		else if(cmd=="refreshChips"){

			if (Application.loadedLevelName == loadLevelLabel) 
			{
				// During a spin the refresh only replaces the balance that showDicesResult will
				// apply. Otherwise the first message starts the blinking refresh button, and later
				// messages before it is pressed add to the pending refreshAmt.
				if(bIsDiceRotating){
					tempDBalance=resObj.GetDouble("realchips");
					isRefreshChips=true;
				}else{
					isRefreshChips=true;
					if(isRefreshTaken==false){
						try{
					refreshAmt=resObj.GetDouble("refreshAmount");
						strtBlinkRefresh();
						isRefreshTaken=true;
						}catch(Exception e){}
					}else{
						double e1=resObj.GetDouble("refreshAmount");
						refreshAmt+=e1;
					}
					
				}
				
			}

		}
		else if (cmd == "comment") {

			
			string[] k = resObj.GetKeys ();
			for (int i = 0; i < k.Length; i++) {
			
			}
		}
	}
	double refreshAmt;
	bool isRefreshTaken;
	
	/// <summary>
	/// Sends the whole current layout, every bet with its type, position, amount and limit, to the
	/// room in one "MD" extension request.
	/// </summary>
	protected override void SendBetDetails ()
	{ 
		ISFSObject gameObj = new SFSObject ();
		
		gameObj.PutSFSArray ("MDOS", allBets);
		sfxServer.Send (new ExtensionRequest ("MD", gameObj, sfxServer.LastJoinedRoom)); 
		
	}
	
	/// <summary>
	/// Empties allBets from the end, destroys each placed chip and re-enables its collider so the
	/// region can take a bet again.
	/// </summary>
	protected override void ClearAllBetOnTable ()
	{
		int j = allBets.Size () - 1;
		while (allBets.Size () != 0) {
			allBets.RemoveElementAt (j);
			j = allBets.Size () - 1;
		}
		
		
		foreach (DiceColorManager.betInfo info in allBetsInfo) {
			
			Destroy (info.chipsPlaced.gameObject);
			info.betCollider.enabled = true;
		}
		
		allBetsInfo.Clear ();
		
		// Chips are refunded only if their cost was debited this round; when newBet is true the
		// kept layout from the last spin has not been charged again, so there is nothing to
		// return.
		if (!newBet) {
            dBalance += totalBet;

			balanceLabel.text = " " + (dBalance + fractdBalance);
		}

		prevBetTotal = totalBet;
		totalBet=0;
		bIsTableMaxBetLimit=false;
		totalBetLabel.text ="";
		paidAmt.text="";
		bIsRebetNSpinOn=false;
		spinButton.SetActive (false); 	
		clearButton.SetActive (false);
		doubleButton.SetActive (false);
		newBet=false;

	} 
	
	/// <summary>
	/// Removes the bet at a given type and position, if present, from both lists at the same index
	/// and destroys its chip. In rebet mode right after a spin, removing a chip charges the balance
	/// for the chips that remain and ends rebet mode, because those chips had not been charged yet.
	/// </summary>
	public  void RemoveBet (int _betType, string _betPos)
	{
		if (isRefreshChips) {
			ShowTweenLabel ("Accept Refresh Amount");
			return;
        }
		if(highlightClear){
			ResetTotalResult();
			highlightClear=false;
		}
		paidAmt.text="";
		ISFSObject tempObj = new SFSObject ();
		int removeIndex=0;
		bool isDataExist=false; 
		for(int i=0;i<allBets.Size();i++)
		{
			tempObj=(SFSObject)allBets.GetSFSObject(i);
			if(tempObj.GetInt(betType)==_betType && tempObj.GetUtfString(betPosition)==_betPos)
			{
				if (!bIsRebetNSpinOn) {
					double bt = tempObj.GetDouble (betAmount);
					totalBet -= bt;
                    
					totalBetLabel.text = totalBet + "";
					
					dBalance += bt;
					balanceLabel.text = (dBalance + fractdBalance)+ "";
				} else {
					double bt = tempObj.GetDouble (betAmount);
					totalBet -= bt;
					if(bIsnewBet==false){
						prevBetTotal = 0;
						dBalance -= totalBet;
						bIsnewBet=true;
						bIsRebetNSpinOn=false;
					} 
					
					totalBetLabel.text = totalBet + "";
					
					prevBetTotal = totalBet;
				}
				removeIndex=i;
				isDataExist=true;
				
				balanceLabel.text = " " + (dBalance + fractdBalance);
				
				Destroy (allBetsInfo[i].chipsPlaced.gameObject);
				break;
			}			
		}
		
		if (isDataExist)
		{
			allBets.RemoveElementAt(removeIndex);
			allBetsInfo.RemoveAt (removeIndex);
			
		}
		
		// Once the total falls below one unit, there is nothing left to spin, clear or double, so
		// those buttons are hidden.
		if (totalBet < 1)
		{
			spinButton.SetActive (false);	
            clearButton.SetActive (false);
            doubleButton.SetActive (false);
        }
		newBet=false;
	}

	const string betType="bettype";
	const string betPosition="betposition";
	const string betAmount="betamount";
	const string maxbetlimit="maxbetlimit";
	
	/// <summary>
	/// Places a chip of the current betAmt on a region, or stacks it onto an existing bet at the
	/// same position and type. The amount is first capped to the region maximum and then to the
	/// balance. For example, a 1000 chip on a 500-limit region with 300 left becomes 300. A new bet
	/// is refused if it would push the table total past maxTotalBetLimit.
	/// </summary>
	public override void AddSFSBetObject (int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider,int _maxBet)
	{
		if (isRefreshChips) {
			ShowTweenLabel ("Accept Refresh Amount");
			return;
        }
        
		if(checkValidness(_betType,_betPos)==true){
		if(highlightClear){
			ResetTotalResult();
			highlightClear=false;
		}
		// The first chip after a result re-commits the previous layout: its total is debited
		// before the new chip is added, or everything is cleared if the balance cannot cover it.
		if(newBet){
			
			if(prevBetTotal>dBalance){
				ShowTweenLabel ("Insufficient Balance to proceed with previous play");
				ClearAllBet();
				return;
			}
			totalBet=prevBetTotal;
			prevBetTotal=0;
			dBalance -= totalBet;
			newBet=false;
			bIsRebetNSpinOn=false;
		}
		bIsnewBet=true;
		
		double tempBetAmound = betAmt;
		
		if (tempBetAmound>dBalance){ 

			ShowTweenLabel ("Insufficient Balance To Place Bet!");
			return ;
		}
		
		if (tempBetAmound >_maxBet)
		{
			tempBetAmound=_maxBet;
			ShowTweenLabel("Max Bet Limit Reached!");

		}
		
		if (tempBetAmound>dBalance){
			tempBetAmound=dBalance;
		}
		
		
		// CheckForOverrideBet returns true when an existing bet here was stacked or refused, so
		// only a false result creates a new chip and a new allBets entry.
		if ( CheckForOverrideBet(_betPos,_betType,tempBetAmound,_maxBet) == false)
		{
			
			if(totalBet+tempBetAmound > maxTotalBetLimit){

				ShowTweenLabel ("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
				return ;
			}
			
			totalBet += tempBetAmound;
			
			
			if (totalBet>maxTotalBetLimit)
			{
				
				tempBetAmound =  (maxTotalBetLimit - (totalBet-tempBetAmound)) ;
				
				totalBet = maxTotalBetLimit;
				bIsTableMaxBetLimit = true;
				ShowTweenLabel ("Max Bet Limit Reached!");
			}

			if(tempBetAmound<=0){
				return;
			}
			GetComponent<AudioSource>().clip=clipSound;
			GetComponent<AudioSource>().Play();
			
			totalBetLabel.text = totalBet+"";
			
			dBalance -= tempBetAmound;
			
			balanceLabel.text = " " + (dBalance + fractdBalance);
			
			// The new chip is parented under the BetRegion object and centred on the clicked
			// collider, with its label showing the amount actually placed.
			Transform ctrl_Chip=(Transform)Instantiate(chipPlacedPrefab);
			ctrl_Chip.parent = GameObject.Find("BetRegion").transform;
			ctrl_Chip.localScale=new Vector3(1.5f,1.5f,1.5f);
			ctrl_Chip.position = _betCollider.bounds.center;
			
			ctrl_Chip.localEulerAngles=new Vector3(0,0,0);
			
			ctrl_Chip.GetComponentInChildren<Text>().text = tempBetAmound+"";
			
			// The betInfo entry and the SFS entry are appended together, which keeps index i in
			// both lists referring to the same bet.
			allBetsInfo.Add(new DiceColorManager.betInfo(ctrl_Chip,_betCollider,_maxBet));
			
			ISFSObject bet = new SFSObject();
			
			bet.PutInt(betType,_betType);
			bet.PutUtfString(betPosition,_betPos);
			bet.PutDouble(betAmount,tempBetAmound);
			bet.PutInt(maxbetlimit,_maxBet);
			
			allBets.AddSFSObject(bet);
			
			if (!spinButton.active)
			{
				clearButton.SetActive (true);
				spinButton.SetActive (true);
				doubleButton.SetActive (true);
			}
		}
	}
	}
	
	/// <summary>
	/// Starts a round. In rebet mode the kept layout is charged again, or cleared if unaffordable.
	/// It then sends the bets and locks the buttons until the result arrives. It does nothing when
	/// no chip value has been chosen.
	/// </summary>
	public override void StartDiceRotation ()
	{	
		if (isRefreshChips) {
			ShowTweenLabel ("Accept Refresh Amount");
			return;
		}

		if (highlightClear) {
			ResetTotalResult();
			highlightClear=false;
		}
		
		if(betAmt==0)
		{
			return;
		}
		
		if(highlightClear){
			ResetTotalResult();
			highlightClear=false;
		}
		
		if (bIsRebetNSpinOn) 
		{
			if (dBalance-totalBet>=0){
				dBalance-=totalBet;
				
				balanceLabel.text = " " + (dBalance + fractdBalance);
				
			}else
			{
				ShowTweenLabel("Insufficient Balance to proceed with previous play");
				ClearAllBet();
				return;
			}

		} 

		diceRotation = true;
		
		SendBetDetails ();
		
		bIsDiceRotating = true;
		doubleButton.SetActive(false);
		spinButton.SetActive (false);
		clearButton.SetActive (false);

		handIDText.text = "---";
		// Clearing this lets RemoveBet know the chips left after the result have not been charged
		// for the next round.
		bIsnewBet=false;
	} 
	
	/// <summary>
	/// Spins the three dice for rotateTime seconds at 1000 degrees per second about world axes,
	/// picking one of two axis patterns at random, and then shows the server result.
	/// </summary>
	IEnumerator rotateDice ()
	{
		
		PlayAudio (SpinSounds,true);
		st = 0;
		int ranDom = new System.Random ().Next (2);
		if (ranDom == 0) {
			while (st<=rotateTime) {
				
				
				Dice11.Rotate (-Vector3.right * Time.deltaTime * 1000, Space.World);
				Dice11.Rotate (-Vector3.up * Time.deltaTime * 1000, Space.World);
				Dice22.Rotate (-Vector3.left * Time.deltaTime * 1000, Space.World);
				Dice22.Rotate (-Vector3.up * Time.deltaTime * 1000, Space.World);
				Dice33.Rotate (-Vector3.right * Time.deltaTime * 1000, Space.World);
				Dice33.Rotate (-Vector3.down * Time.deltaTime * 1000, Space.World);

				
				st+= Time.deltaTime;
				yield return null;
			}
		}
		
		else if (ranDom == 1) {
			while (st<=rotateTime) {
				
				Dice11.Rotate (-Vector3.left * Time.deltaTime * 1000, Space.World);
				Dice11.Rotate (-Vector3.up * Time.deltaTime * 1000, Space.World);
				Dice22.Rotate (-Vector3.right * Time.deltaTime * 1000, Space.World);
				Dice22.Rotate (-Vector3.down * Time.deltaTime * 1000, Space.World);
				Dice33.Rotate (-Vector3.left * Time.deltaTime * 1000, Space.World);
				Dice33.Rotate (-Vector3.down * Time.deltaTime * 1000, Space.World);
				
				st+= Time.deltaTime;
				yield return null;
			}
		} 
		else if (ranDom == 2) {
			while (st<=rotateTime) {
				
				
				Dice11.Rotate (-Vector3.right * Time.deltaTime * 1000, Space.World);
				Dice11.Rotate (-Vector3.down * Time.deltaTime * 1000, Space.World);
				Dice22.Rotate (-Vector3.left * Time.deltaTime * 1000, Space.World);
				Dice22.Rotate (-Vector3.down * Time.deltaTime * 1000, Space.World);
				Dice33.Rotate (-Vector3.right * Time.deltaTime * 1000, Space.World);
				Dice33.Rotate (-Vector3.up * Time.deltaTime * 1000, Space.World);

				
				st+= Time.deltaTime;
				yield return null;
			}
		}
		
		
		showDicesResult ();

	}


	
	public override void CheckIfDiceHasStop ()
	{
	} 
	#endregion
	/// <summary>
	/// Waits 0.3 seconds before reading the balance held by the network manager, then splits it
	/// into integer and fractional parts.
	/// </summary>
	IEnumerator GetBalance ()
	{
		float time = 0;
		yield return new WaitForSeconds(0.3f);
		time += Time.deltaTime;
		double_dBalance = networkManager.DRealChips;
		
		dBalance = (int)double_dBalance;
		
		fractdBalance = double_dBalance - dBalance;
		
		balanceLabel.text = " " + double_dBalance;
	} 
	
	
	/// <summary>
	/// Counts type-1 bets at positions other than the one given and reports true when exactly six
	/// exist, which blocks a seventh distinct position while still allowing more chips on an
	/// existing one.
	/// </summary>
	bool isStraightMaxCountReached(string _betPos)
	{	
		
		bool result = false;
		
		ISFSObject tempObj = new SFSObject ();
		
		straightBetCount = 0; 
		for (int i=0; i < allBets.Size(); i++)
		{
			tempObj = (SFSObject)allBets.GetSFSObject (i);
			
			if ( (tempObj.GetInt(betType) ==1) && (!_betPos.Equals(tempObj.GetUtfString(betPosition))))
			{
				straightBetCount += 1;
			}
		}
		
		if(straightBetCount == _MaxStraightBets )
		{
			result = true;
		}
		
		return result;
	}
	
	
	
	/// <summary>
	/// Runs all three checks, so several messages can fire in turn, and returns false if any check
	/// fails. The checks are: table total at its limit, no balance left, or too many type-1
	/// positions.
	/// </summary>
	bool checkValidness(int bettype,string betpos)
	{
		bool result = true;
		
		if (totalBet >= maxTotalBetLimit )
		{
			ShowTweenLabel("MaxBet Limit Reached");
			result =  false;
		}
		
		if (dBalance <= 0 )
		{
			ShowTweenLabel("Insufficient Funds To Place Bet");
			result =  false;
		}
		if(bettype ==1 && isStraightMaxCountReached(betpos)==true )
		{
			ShowTweenLabel("MaxBet Limit Reached For This Position");
			result =  false;
		}
		
		
		return result;
	}
	
	/// <summary>
	/// Finds the first bet with the same position and type and tops it up instead of adding a new
	/// chip, updating totalBet, the balance, the chip label and the SFS amount. For example, with
	/// 400 already on a 500-limit region and a 200 chip, the stack would reach 600, so only 100 is
	/// added, the bet becomes 500 and the balance drops by 100. It returns false when no matching
	/// bet exists.
	/// </summary>
	bool CheckForOverrideBet (string _betPos, int _betType, double _amt, int _maxBet)
	{
		individualMaxFlag=false;
		totalMaxFlag=false;
		double totalBet1= totalBet;

		
		double holdAmount, temp, sfsBetAmount;
		holdAmount = 0;
		
		ISFSObject tempBetObj = new SFSObject ();
		
		sfsBetAmount = 0;
		for (int i = 0; i < allBets.Size (); i++) {
			holdAmount = 0;
			tempBetObj = (SFSObject)allBets.GetSFSObject (i);
		
			if((_betPos ==tempBetObj.GetUtfString(betPosition)) && (_betType == tempBetObj.GetInt(betType)))
			{
				// A bet already at its own limit, or a table already at its total limit, takes no
				// more chips.
				if(tempBetObj.GetDouble(betAmount) ==_maxBet || bIsTableMaxBetLimit){
					ShowTweenLabel("Max Bet Limit Reached!");
					return true;
				}
				temp = _amt;
				holdAmount=tempBetObj.GetDouble(betAmount);
				if(totalBet+_amt>maxTotalBetLimit){
					ShowTweenLabel ("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
					return true ; 
				}
				
				if(_amt>maxTotalBetLimit){
					ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
					return true;
				}
				
				if(_amt>_maxBet){
					
					ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
					return true;
				}
				
				// Stacking that would pass the table total only adds what still fits under the
				// limit, further capped by the balance.
				if( _amt+totalBet1 >maxTotalBetLimit){
					
					if((maxTotalBetLimit-totalBet1) >dBalance){
						
						temp=dBalance;
					}else { 
						
						temp=(maxTotalBetLimit-totalBet1);
					}
					_amt=holdAmount+temp;
				}else{
					
					_amt+=tempBetObj.GetDouble(betAmount);
					
				}

				if(_amt>maxTotalBetLimit){
					temp=_maxBet-totalBet;
					if(temp>dBalance)
						temp=dBalance;
					
					_amt=holdAmount+temp;
					individualMaxFlag=true;
					
					
					ShowTweenLabel("Max Bet Limit Reached!");
				}else if(_amt>_maxBet){
					temp=_maxBet-holdAmount;
					
					if(temp>dBalance)
						temp=dBalance;
					_amt=holdAmount+temp;
					individualMaxFlag=true;
					ShowTweenLabel("Max Bet Limit Reached!");
				}
				totalBet1+=temp;
				
				
				if (totalBet1 > maxTotalBetLimit) {
					
					if(!individualMaxFlag){
						sfsBetAmount=_maxBet-totalBet;
						if(sfsBetAmount>dBalance){
							sfsBetAmount=dBalance;
						}
						_amt=sfsBetAmount+holdAmount;
					}
					ShowTweenLabel("amt"+_amt+"TempAmt"+temp+"totalBet"+totalBet+"holdAmount"+holdAmount);
					totalBet = maxTotalBetLimit;
					bIsTableMaxBetLimit =true;
					totalMaxFlag=true;
				} else {
					totalBet = totalBet1;
				}
				
				// The balance is debited by exactly the amount added to the stack, not by the
				// chip's face value.
				if(individualMaxFlag){
					
					dBalance-=temp;
				}else{
					if(totalMaxFlag){
						
						dBalance-=sfsBetAmount;
						_amt=_amt;
					}else 
						dBalance-=temp;
				}
				GetComponent<AudioSource>().clip=clipSound;
				GetComponent<AudioSource>().Play();
				balanceLabel.text = " " + (dBalance + fractdBalance);
				totalBetLabel.text =  totalBet+"";
				
				allBetsInfo[i].chipsPlaced.GetComponentInChildren<Text> ().text = _amt.ToString ();
				allBets.GetSFSObject (i).PutDouble (betAmount, _amt);
				return true;
			}
		}
		return false;
	}	

	/// <summary>
	/// Each AddChip method sets the chip value and greys out its own selector button while
	/// restoring the previous one. lastBetChip is 1 to 8 for the values 1 up to 3000, and 0 means
	/// nothing has been chosen yet.
	/// </summary>
	public void AddChip1 ()
	{
		betAmt = 1;

		if (lastBetChip != 0)
		{
			betChips [lastBetChip-1].interactable = true;

			lastBetChip = 1;
			betChips [lastBetChip-1].interactable = false;
		}
		else
		{
			lastBetChip = 1;
			betChips [lastBetChip-1].interactable = false;
		}
	}
	
	public void AddChip5 ()
	{
		betAmt = 5;
		if (lastBetChip != 0)
		{
			betChips [lastBetChip-1].interactable = true; 
			lastBetChip = 2;
			betChips [lastBetChip-1].interactable = false;
		}
		else
		{
			lastBetChip = 2;
			betChips [lastBetChip-1].interactable = false;
		}
	}
	public void AddChip10 ()
	{
		betAmt = 10;
		if (lastBetChip != 0)
		{
			betChips [lastBetChip-1].interactable = true;
			lastBetChip = 3;
			betChips [lastBetChip-1].interactable = false;
		}
		else
		{
			lastBetChip = 3;
			betChips [lastBetChip-1].interactable = false;
		}
    }
	public void AddChip25()
	{
		betAmt = 25;
		if (lastBetChip != 0)
		{
			betChips [lastBetChip-1].interactable = true;

			lastBetChip = 4;
			betChips [lastBetChip-1].interactable = false;
		}
		else
		{
			lastBetChip = 4;
			betChips [lastBetChip-1].interactable = false;
		}
	}
	public void AddChip100 ()
	{
		betAmt = 100;
		if (lastBetChip != 0)
		{
			betChips [lastBetChip-1].interactable = true;

			lastBetChip = 5;
			betChips [lastBetChip-1].interactable = false;
		}
		else
		{
			lastBetChip = 5;
			betChips [lastBetChip-1].interactable = false;
		}
	}
	public void AddChip500()
	{
		betAmt = 500;
		if (lastBetChip != 0)
		{
			betChips [lastBetChip-1].interactable = true;
			lastBetChip = 6;
			betChips [lastBetChip-1].interactable = false;
		}
		else
		{
			lastBetChip = 6;
			betChips [lastBetChip-1].interactable = false;
		}
	}
	public void AddChip1k ()
	{
		betAmt = 1000;
		if (lastBetChip != 0)
		{
			betChips [lastBetChip-1].interactable = true;
			lastBetChip = 7;
			betChips [lastBetChip-1].interactable = false;
		}
		else
		{
			lastBetChip = 7;
			betChips [lastBetChip-1].interactable = false;
		}
	}
	public void AddChip3k()
	{
		betAmt = 3000;
		if (lastBetChip != 0)
		{
			betChips [lastBetChip-1].interactable = true;
			lastBetChip = 8;
			betChips [lastBetChip-1].interactable = false;
		}
		else
		{
			lastBetChip = 8;
			betChips [lastBetChip-1].interactable = false;
		}
	}
	
	
	
	IEnumerator WaitAndClear ()
	{
		yield return new WaitForSeconds (0.1f);
		
		ClearAllBetOnTable ();
	}	
	
	void AnimateChipClear ()
	{
	}
	
	/// <summary>
	/// Clears the table immediately, first removing any result highlights still shown.
	/// </summary>
	public void ClearAllBet ()
	{
		if (isRefreshChips) {
			ShowTweenLabel ("Accept Refresh Amount");
			return;
        }
        
		if (highlightClear) {
			ResetTotalResult();
		}
		
			AnimateChipClear ();
			ClearAllBetOnTable ();
			
	}
	
	/// <summary>
	/// Checks the server connection on every physics step.
	/// </summary>
	void FixedUpdate ()
	{
		checkNetWork ();
	}
	
	/// <summary>
	/// Reports whether doubling the whole table would exceed the total limit. For example, a total
	/// of 6000 would become 12000, which is over 10000, so the double is refused.
	/// </summary>
	bool bIsTableMaxBetLimitAfterDoubleUp()
	{
		bool result = false;
		if ((totalBet + totalBet) > maxTotalBetLimit)
		{
			result = true;
		}
		
		return result;
	}
	
	/// <summary>
	/// Stops at the first bet whose amount has reached the limit stored with it.
	/// </summary>
	public bool isAnyBetReachedMaxBet()
	{
		bool result = false;
		ISFSObject sfsbetobj = new SFSObject ();
		
		for (int i=0; i < allBets.Size() && (result == false); i++)
		{
			
			sfsbetobj = (SFSObject) allBets.GetSFSObject (i);
			
			double sfsbetObjamt = sfsbetobj.GetDouble(betAmount);
			double sfsMaxamt = (double) sfsbetobj.GetInt(maxbetlimit);
			
			
			if ( sfsbetObjamt>= sfsMaxamt)
			{
				result = true;
				
			}
			
			
		}
		
		return result;
	}

	/// <summary>
	/// Doubles each bet in turn, topping up to the region limit where doubling would pass it. For
	/// example, 300 on a 500-limit region becomes 500 at a cost of 200, while 100 becomes 200 at a
	/// cost of 100.
	/// </summary>
	public void DoubleBet ()
	{
		if (isRefreshChips) {
			ShowTweenLabel ("Accept Refresh Amount");
			return;
		}

		if (BIsTableMaxBetLimit ()) {
			ShowTweenLabel ("Max bet limit reached!*");
			return;
		}
		
		if(isAnyBetReachedMaxBet()){
			ShowTweenLabel("Splot play Reached MaxBet ");
			return;
		}
		
		if (bIsTableMaxBetLimitAfterDoubleUp ()) {
			
			ShowTweenLabel ("Bets Will Reach Max limits when doubleup.");
			return;
		}
		
		if (!bIsDiceRotating && dBalance-totalBet>=0) {
			// When a kept layout has not yet been charged, it is debited once here before the
			// doubling amounts.
			if (dBalance-totalBet>0 && newBet) {
				dBalance -= totalBet;
				
			}
			newBet = false;
			bIsRebetNSpinOn = false;
			
			ISFSObject tempObj;
			tempObj = new SFSObject ();
			
			for (int i = 0; i < allBets.Size (); i++) {
				
				double tempamt = ((SFSObject)allBets.GetSFSObject (i)).GetDouble (betAmount);
				
				// The loop stops as soon as the table total reaches its limit, leaving later bets
				// undoubled.
				if (totalBet >= maxTotalBetLimit) {
					return;
				}
				
				if (tempamt == allBetsInfo [i].maxBet) {
					
					ShowTweenLabel ("Max Bet Limit Reached!");
				} else {
					
					double tempDoubleBet = tempamt;
					
					if ((tempamt + tempamt) >= allBetsInfo [i].maxBet) {
						
						tempDoubleBet = allBetsInfo [i].maxBet - tempamt;
						
						totalBet += tempDoubleBet;
						tempamt = allBetsInfo [i].maxBet;
						dBalance -= tempDoubleBet;
						// A doubling the balance cannot cover is undone before this return, and the
						// bet entry is left unchanged.
						if (dBalance < 0) {
							dBalance += tempDoubleBet;
							totalBet -= tempDoubleBet;
							balanceLabel.text = " " + (dBalance + fractdBalance);
							totalBetLabel.text = totalBet + "";
							ShowTweenLabel ("Insufficient balance to Double");
							return;
						}
						
						balanceLabel.text = " " + (dBalance + fractdBalance);
					} else {
						
						totalBet += tempamt;
						
						dBalance -= tempamt;
						// Entries doubled earlier in this loop keep their new amounts; only the
						// entry that could not be paid is rolled back.
						if (dBalance < 0) {
							dBalance += tempamt;
							totalBet -= tempamt;
							balanceLabel.text = " " + (dBalance + fractdBalance);
							totalBetLabel.text = totalBet + "";
							ShowTweenLabel ("Insufficient balance to Double");
							return;
						}
						
						if (dBalance < 0) {
							return;
						}
						
						balanceLabel.text = " " + (dBalance + fractdBalance);
						
						tempamt = tempamt + tempamt;
					}
					
					if (totalBet > maxTotalBetLimit) {
						tempamt = (maxTotalBetLimit - (totalBet - tempamt));
						totalBet = maxTotalBetLimit;
						bIsTableMaxBetLimit = true;
					}
					if(highlightClear){
						ResetTotalResult();
						highlightClear=false;
					}
					totalBetLabel.text = totalBet + "";
					
					allBetsInfo [i].chipsPlaced.GetComponentInChildren<Text> ().text = tempamt.ToString ();
					allBets.GetSFSObject (i).PutDouble (betAmount, tempamt);
				}
			}
		}else if(dBalance-totalBet<=0){
			ShowTweenLabel ("Insufficient balance to Double");
		}
	}

    /// <summary>
    /// Stops the spin sound, shows the win and re-enables the buttons. It then redraws the strip,
    /// highlights faces, appends a history row and flags the kept chips as a new rebet.
    /// </summary>
    private void ShowResult(string dice1result,string dice2result,string dice3result,string dicestotal)
	{
        StopAudio();
		paidAmt.text = winAmt;

        clearButton.SetActive (true);
        spinButton.SetActive (true);
        doubleButton.SetActive (true);
        bIsDiceRotating = false;

		highlightResultColors();

		HighlighteResult ();

		m_sWon = winAmt;
		HistoryContent ();
		highlightClear = true;
		newBet=true;
	}

	/// <summary>
	/// Turns on the image of each object named in the faces flag. Only a win amount equal to the
	/// text "0.0" shows the try-again sprite and sound; any other text shows the win sprite and
	/// sound.
	/// </summary>
	void HighlighteResult ()
	{
		string[] highlights = getFacesFlag().Split(',');
		for (int i =0 ;i < highlights.Length;i++)
		{
			if(!highlights[i].Equals("none")){
				facesHighlight=GameObject.Find(highlights[i]);
				facesHighlight.GetComponent<Image> ().enabled = true;
			}
		}
		if (! winAmt.Equals ("0.0".Trim ())) {

			tryAgainSprite.enabled = false;
			youWinSprite.enabled = true;
			PlayAudio (winSound, false);
		} else {

			tryAgainSprite.enabled = true;
			PlayAudio (trySound, false);
			youWinSprite.enabled = false;

		}
	}
	
	/// <summary>
	/// Undoes HighlighteResult using the same faces flag, so it must run before a new result
	/// overwrites that flag.
	/// </summary>
	void ResetTotalResult(){
		
		
		string[] highlights = getFacesFlag().Split(',');
		for (int i =0 ;i < highlights.Length;i++)
		{
			if(!highlights[i].Equals("none")){
				facesHighlight=GameObject.Find(highlights[i]);
				facesHighlight.GetComponent<Image> ().enabled = false;
			}
		}
		
		tryAgainSprite.enabled = false;
		youWinSprite.enabled = false;
		highlightClear=false;
		paidAmt.text="";
	}
	
	public Image tryAgainSprite, youWinSprite;
	
	public void Replay(){
		clearButton.SetActive (true);
		spinButton.SetActive (true);
		
	}
	
	public bool isResultArrived ()
	{
		return resultArrived;
	}
	
	public void setResultArrived (bool b)
	{
		resultArrived = b;
	}
	
	public string getFacesFlag(){
		return facesFlag;
	}
	
	public void setFacesFlag(string faces){
		facesFlag = faces;
	}

	public void setResult (string res1, string res2, string res3, string res4)
	{
		result [0] = res1;
		result [1] = res2;
		result [2] = res3;
		result [3] = res4;
	}
	
	public string[] getResult ()
	{
		
		return result;
	}
	
	/// <summary>
	/// Outside a spin, leaves the room and asks the server for the chip balance.
	/// </summary>
	public void LevelSelect ()
	{
		if (!bIsDiceRotating) {
			
			sfxServer.Send(new LeaveRoomRequest());
			sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
		}
	}

	IEnumerator ResetWinScreen ()
	{
		yield return new WaitForSeconds (2.0f);
	}

	public void ShowTweenLabel (string label)
	{
		showAlertBox (label,1);
	}
	
	void hideAlertBox ()
	{
		AlertBox.SetActive (false);
		AlertLabel.GetComponent<Text>().text="";
	}
	
	/// <summary>
	/// Type 1 alerts hide themselves after two seconds; other types stay until something else hides
	/// the box.
	/// </summary>
	void showAlertBox (string msg, int type)
	{
		AlertBox.SetActive (true);
		AlertLabel.GetComponent<Text>().text=msg;
		if(type==1)
		StartCoroutine (HideAlert ());
	}
	
	IEnumerator HideAlert ()
	{
		yield return new WaitForSeconds (2.0f);
		hideAlertBox ();
	}
	
	/// <summary>
	/// While disconnected, shows a persistent alert, and after three seconds loads scene 0.
	/// </summary>
	void checkNetWork ()
	{
		if(sfxServer.IsConnected==false){
			showAlertBox("Please Wait Network is not Responding",2);
			StartCoroutine(reLoadLoginScreen());	
		}
	}
	IEnumerator reLoadLoginScreen ()
	{
		yield return new WaitForSeconds(3.0f);		
		showAlertBox("ReLogin Again",1);
		Application.LoadLevel (0);
		
	}
	public void RefreshChips ()
	{
		stopBlinkRefresh ();
	}
	
	public GameObject RefreshButton;
	
	/// <summary>
	/// The coroutine is started by name because stopBlinkRefresh stops it by name; in Unity, a
	/// coroutine started any other way is not stopped by that call.
	/// </summary>
	private void strtBlinkRefresh ()
	{
		RefreshButton.SetActive (true);
		
		StartCoroutine ("blinkButton");
	}
	protected void PlayAudio (AudioClip clip, bool loop)
	{
		GetComponent<AudioSource> ().clip = clip;
		GetComponent<AudioSource> ().Play ();
		GetComponent<AudioSource> ().loop = loop;
	}

	protected void StopAudio ()
	{
		GetComponent<AudioSource> ().loop = false;
		GetComponent<AudioSource> ().Stop ();
	}
	
	/// <summary>
	/// Accepting the refresh adds all pending refresh chips to the integer balance, clears the
	/// pending amount and unblocks betting.
	/// </summary>
	void stopBlinkRefresh ()
	{	
		
		StopCoroutine ("blinkButton");
		
		isRefreshChips = false;
		RefreshButton.SetActive(false);
		
		dBalance +=refreshAmt;
		refreshAmt=0;
		double_dBalance = dBalance+fractdBalance;
		balanceLabel.text=((dBalance + fractdBalance)+ "");
		isRefreshTaken=false;
	}
	
	
	/// <summary>
	/// The timer is set once and not changed again, so the button keeps swapping between two
	/// sprites every 0.4 seconds until stopBlinkRefresh stops the coroutine.
	/// </summary>
	private IEnumerator blinkButton ()
	{
		float timer = 0;
		timer += Time.deltaTime;
		
		while(timer>0.0f){
			
			RefreshButton.GetComponent<Image> ().sprite =	bingoAtlas.GetSpriteOfName ("refresh");
			yield return new WaitForSeconds (0.4f);
			RefreshButton.GetComponent<Image> ().sprite = bingoAtlas.GetSpriteOfName ("refresh2");
			yield return new WaitForSeconds (0.4f);
			
		}
		
		
	}
}
