/*
 * Runs the Dice Twister table on top of BetRegionGameLogic. Start finds the network manager and
 * subscribes to SmartFox extension responses. OnGameMoveResponse then switches on the upper-cased
 * "cmd": MR rolls the dice and records results and winnings, REFRESHCHIPS updates the balance, and
 * PAYOUTDETAILS and BETDETAILS set payouts and limits for bet types 1–4. SetResults fills Results
 * and dictWinnings; ShowResult paints those winnings and ResetResult clears them. The alert, win
 * and lose screens share bMsgDirty so that one message owns the alert area at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Requests;

public class DiceTwisterGameLogic : BetRegionGameLogic {
  

	/// <summary>
	/// The hilight image used to represent some attribute
	/// </summary>
	public GameObject hilightImg;
	/// <summary>
	/// The dice transform list
	/// Contains dice 1, 2, and 3 in order
	/// </summary>
	public Transform[] Dice;
	/// <summary>
	/// The highlight sprites.
	/// </summary>
	public GameObject HighlightSprites;

	/// <summary>
	/// Maps each bet region touched by the latest result to whether it counts as a win; it is
	/// filled by SetResults, painted by HighlightResults and emptied by ResetHighlights.
	/// </summary>
	private Dictionary<BetRegion, bool> dictWinnings = new Dictionary<BetRegion, bool>(11);

	private int MaxStraightPlays;
	public Text[] PreviousResultsLabel;
	/// <summary>
	/// Recent-roll columns: keys 0–2 hold each die's values and key 3 holds their sums.
	/// </summary>
	private Dictionary<int, LinkedList<string>> prevResults;
	private int history_sno;
	public GameObject androidIcon;
	public Text appMessage;


	// Use this for initialization
	void Start () {
		// Results must exist before anything that reads dice values. InitServer must run before
		// SetPlayerName because it is what assigns networkManager.
		Results = new int[3];
		prevResults = new Dictionary<int, LinkedList<string>> ();
		SetHighlights ();
		InitServer ();
		Init ();
		this.SetPlayerName (networkManager.userID);
		this.SetBalance (networkManager.DRealChips, true);
	}

	protected void SetPlayerName(string userid) {
		uiView.SetElementText (GameEnums.DiceTwisterElements.Lbl_PlayerName, userid);
	}

	private void SetHighlights() {

	}

	private void ResetHighlights() {
		// Undoes HighlightBetRegion: white image and a fully transparent normal colour. Clearing
		// afterwards lets the next SetResults add regions without hitting duplicate keys.
		foreach (BetRegion bet in this.dictWinnings.Keys) {
			var button = bet.GetComponent<Button>();
			button.image.color = Color.white;
			var alpha = button.colors;
			alpha.normalColor = new Color (1f, 1f, 1f, 0f);
			button.colors = alpha;
		}
		this.dictWinnings.Clear ();
	}



	private void InitServer() {
		// Requires an object tagged "NetworkManager" in the scene. The listener added here is
		// removed in OnDestroy.
		networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
		networkManager.SfxServer.AddEventListener (SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
	
	}

	protected override void OnPostInit() {
		base.OnPostInit();
		networkManager.OnPostInitGame ();
		HideAlertBox ();
		HideWinScreen ();
		HideLooseScreen ();
	}

	void OnDestroy() {
		networkManager.SfxServer.RemoveEventListener (SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
	}

	public void downloadApp(){


		string url = "http://downloads.example/unity/sfs/download/casino.apk";
		Application.OpenURL(url);


	}

	protected override void CheckNetwork() {

		if (networkManager && !networkManager.SfxServer.IsConnected) {
			// Type 2 schedules hideNetworkAlert, which returns to the login screen after 2
			// seconds.
			ShowAlertNw ("Please Wait Network is not Responding", 2);}

	}

	protected override void OnGameMoveResponse(BaseEvent evt) {
		// Extension responses that arrive while another scene is loaded are ignored.
		if (!Application.loadedLevelName.Equals ("DiceTwister")) {
			return;
		}
		string cmd = (string)evt.Params[ "cmd"];
		cmd = cmd.ToUpper ();

		ISFSObject serverMsg = (SFSObject)evt.Params ["params"];
		switch (cmd) {
		case "MR":
			try {
				// A comment of "0" means the move was accepted. Any other text is shown as an
				// alert, and the round ends without rolling. If the field is missing, the
				// exception is swallowed and play carries on.
				Comments = serverMsg.GetUtfString ("comment").Trim ();
				if (!Comments.Equals ("0")) {
					ShowAlert (Comments, false);
					IsGameInProgress = false;
					EnableButtons ();
					return;
				}
			}
			catch (Exception) {}

			// The dice start rolling before SetResults gives each die its final value.
			StartPlayingGame ();

			try {

			

				string result1 = serverMsg.GetUtfString("dice1result");
				string result2 = serverMsg.GetUtfString("dice2result");
				string result3 = serverMsg.GetUtfString("dice3result");
				string diceTotal = serverMsg.GetUtfString("dicestotal");
				string totalflag = serverMsg.GetUtfString ("totalflag");
				string hmlflag = serverMsg.GetUtfString ("hmlflag");
				string eomflag = serverMsg.GetUtfString ("eomflag");

				string facesflag = serverMsg.GetUtfString ("facesflag");




			 	try {
					SetResults (result1, result2, result3, diceTotal, totalflag, hmlflag, eomflag, facesflag);

				} catch (Exception) {
					
				}
			} catch (Exception) {}


			// These fields are in a separate try, so a failure while reading the dice results does
			// not stop the hand id and win amount from being stored.
			try {
				string handid = serverMsg.GetUtfString ("handid");
				double realChips = double.Parse (serverMsg.GetUtfString ("realchips"));
				WinningAmount = double.Parse (serverMsg.GetUtfString ("winamount"));
			
				HandId = handid;
			} catch (Exception) {}


		break;
			case "REFRESHCHIPS":
			{
				try{
			double balance=serverMsg.GetDouble("realchips");
				double refreshAmount = serverMsg.GetDouble("refreshAmount");
					// Rounded to two places, for example 10.456 becomes 10.46.
					balance = Math.Round(balance, 2);
					refreshAmount = Math.Round(refreshAmount, 2);
				OnReceivedRefreshChips(balance, refreshAmount);
				}
				catch(Exception){}
			}
			break;
		case "PAYOUTDETAILS":
			try {
				double oneofakindbetspay= serverMsg.GetDouble("ONEOFAKINDBETSPAY");
				double twoofakindbetspay= serverMsg.GetDouble("TWOOFAKINDBETSPAY");
				double threeofakindbetspay= serverMsg.GetDouble("THREEOFAKINDBETSPAY");
				// The array order hi, mid, low matches the indices 0, 1, 2 that SetResults uses
				// for hi/mid/low regions.
				double[] highMidLowBetsPays = new double[]
				{
					serverMsg.GetDouble("HIGHBETSPAY"), serverMsg.GetDouble("MIDBETSPAY")
					, serverMsg.GetDouble("LOWBETSPAY")
				};
				// The order even, odd, mix matches eomResult 0, 1, 2 in SetResults.
				double[] evenOddMixBetsPays = new double[]
				{
					serverMsg.GetDouble("ALLEVENBETSPAY"), serverMsg.GetDouble("ALLODDBETSPAY")
					, serverMsg.GetDouble("MIXBETSPAY")
				};
				double[] totalBetsPays = serverMsg.GetDoubleArray("total");
				this.SetPayoutDetails(1, oneofakindbetspay);
				this.SetPayoutDetails(2, highMidLowBetsPays);
				this.SetPayoutDetails(3, evenOddMixBetsPays);
				this.SetPayoutDetails(4, totalBetsPays);
				// The flat list passed to GameRules is in this order: one, two and three of a
				// kind, then hi/mid/low, then even/odd/mix, then the total pays. The two- and
				// three-of-a-kind pays go only here and are not set on any region.
				List<double> allPayout = new List<double>();
				allPayout.Add(oneofakindbetspay);
				allPayout.Add(twoofakindbetspay);
				allPayout.Add(threeofakindbetspay);

				foreach (double pay in highMidLowBetsPays) {
					allPayout.Add(pay);
				}

				foreach (double pay in evenOddMixBetsPays) {
					allPayout.Add(pay);
				}

				foreach (double pay in totalBetsPays) {
					allPayout.Add(pay);
				}

				GameRules.UpdatePayoutDetails(allPayout);

			} catch (Exception) {
			}
			break;
		case "BETDETAILS":
			try {
				MinBetLimit = serverMsg.GetDouble("MINBET");
				MaxBetLimit = serverMsg.GetDouble("MAXBET");
				MaxStraightPlays = serverMsg.GetInt("MAXSTRAIGHTPLAYS");
				double oneOfaKindMaxBet = MaxBetLimit;
				double oneOfaKindMinBet = MinBetLimit;

				double highMidLowMinBet = MinBetLimit;
				double highMidLowMaxBet = MaxBetLimit;

				double evenOddMixMinBet = MinBetLimit;
				double evenOddMixMaxBet = MaxBetLimit;
				
				double totalMinBet = MinBetLimit;
				// Every type takes the server's min and max, except that total bets are capped at
				// a fixed 2500.
				double totalMaxBet = 2500d;

				this.SetMinMaxBet();

				this.SetBetDetails(1, oneOfaKindMinBet, oneOfaKindMaxBet);
				this.SetBetDetails(2, highMidLowMinBet, highMidLowMaxBet);
				this.SetBetDetails(3, evenOddMixMinBet, evenOddMixMaxBet);
				this.SetBetDetails(4, totalMinBet, totalMaxBet);

			} catch (Exception) {
			}
			break;
		}
	}

	private void SetMinMaxBet() {
		uiView.SetElementText (GameEnums.DiceTwisterElements.Lbl_MinBet, String.Format ("Min Play: " + MinBetLimit.ToString ()));
		uiView.SetElementText (GameEnums.DiceTwisterElements.Lbl_MaxBet, String.Format ("Max Play: " + MaxBetLimit.ToString ()));
	}

	protected override void ResetResult() {
		for (int i = 0; i < Results.Length; i++) {
			// -1 marks a die with no result yet.
			Results [i] = -1;
		}
		this.SetTotalScore ("");
		this.ResetHighlights ();
	}

	private void HighlightBetRegion(BetRegion bet, bool won) {
		// Only winning regions change colour. Losing ones keep the look set by ResetHighlights.
		if (won) {
			var button = bet.GetComponent<Button>();
			button.image.color = Color.green;
			var alpha = button.colors;
			alpha.normalColor = new Color (1f, 1f, 1f, 0.75f);
			button.colors = alpha;
		}
	}

	private void HighlightResults() {

		foreach (KeyValuePair<BetRegion, bool> betInfo in this.dictWinnings) {
			HighlightBetRegion (betInfo.Key, betInfo.Value);
		}
	}
	protected override void ShowResult() {
		this.SetTotalScore (Results.Sum().ToString());
		this.HighlightResults ();
	}

	private void SetResults(string result1, string result2, string result3, string diceTotal, string totalflag, string hmlflag, string eomflag, string facesflag){
		try{
		BetRegion betRegion = null;
		Results [0] = int.Parse (result1);
		Results [1] = int.Parse (result2);
		Results [2] = int.Parse (result3);
		for (int i = 0; i < Results.Length; i++) {
			Dice [i].GetComponent<DiceRollScript> ().Result = Results [i];
		}

		// facesflag is comma-separated. An entry other than "none" adds its last character as a
		// digit, and "none" entries stay 0. For example, "x4,none,y6" gives [4,0,6].
		string[] handValues=facesflag.Split (',');
		int[] handresult = new int[handValues.Length];

		for (int i = 0; i < handValues.Length; i++) {
			if (!(handValues [i].Equals ("none"))) {
				string temp = handValues [i];
				handresult [i] = int.Parse (temp.Substring (temp.Length - 1));
			}
		}

		bool won = false;
		for (int i = 0; i < Results.Length; i++) {
			// Straight regions win when the die's face appears in the face flags, whether or not a
			// bet was placed. Two dice showing the same value share one region, so it is added
			// only once.
			betRegion = GetBetRegion (1, this.Results [i]);
			won = false;
			if(handresult.Contains(Results[i])){
				won = true;
			}
			if (!this.dictWinnings.ContainsKey (betRegion))
				this.dictWinnings.Add (betRegion, won);
		}

		int hmlResult = -1;
		switch (hmlflag.ToLower()) {
		case "hi":
			hmlResult = 0;
			break;
		case "mid":
			hmlResult = 1;
			break;
		case "low":
			hmlResult = 2;
			break;

		}
		if (hmlResult >= 0) {
			betRegion = GetBetRegion (2, hmlResult);
			// Hi/mid/low, even/odd/mix and total regions count as won only if chips were placed on
			// them.
			this.dictWinnings.Add (betRegion, betRegion.BetInfo.totalBetPlaced > 0);
		}

		int eomResult = -1;
		switch (eomflag.ToLower()) {
		case "even":
			eomResult = 0;
			break;
		case "odd":
			eomResult = 1;
			break;
		case "mix":
			eomResult = 2;
			break;

		}
		if (eomResult >= 0) {
			betRegion = GetBetRegion (3, eomResult);
			this.dictWinnings.Add (betRegion, betRegion.BetInfo.totalBetPlaced > 0);
		}

		int total = -1;
		// "none" leaves total at -1, so no total region is marked.
		if (!totalflag.Equals ("none")) {
			total = int.Parse (totalflag);
		}
		if (total >= 0) {
			betRegion = GetBetRegion (4, total);
			this.dictWinnings.Add (betRegion, betRegion.BetInfo.totalBetPlaced > 0);
		}
		}catch(Exception){
			
		}
	}

	public override bool IsBetValid (BetRegion bet) {
		if (IsMaxPlaysOnBetTypeReached (bet)) {
			ShowAlert ("Player can place max " + MaxStraightPlays.ToString () + " Straight bets");
			return false;
		}
		return base.IsBetValid (bet);
	}

	private bool IsMaxPlaysOnBetTypeReached(BetRegion bet) {
		// Only straight bets have a count limit. Adding to a straight region that already holds
		// chips is always allowed, because the loop returns false as soon as it meets that region.
		// Otherwise, with MaxStraightPlays 3 and three other straight regions already placed,
		// count reaches 3 and the new bet is refused.
		if (bet.BetInfo.betType == 1) {//straight bets
			int count = 0;
			foreach (var betregion in this.betsPlaced) {
				if (betregion.Equals (bet)) {
					return false;
				}
				if (betregion.BetInfo.betType == bet.BetInfo.betType) {
					count++;
				}
			}
			if (count >= MaxStraightPlays) {
				return true;
			}
		}
		return false;
	}


	public override void OnButtonClicked(string strElement) {
		// The parse ignores case. A name that is not in DiceTwisterElements makes Enum.Parse
		// throw.
		GameEnums.DiceTwisterElements uielement = (GameEnums.DiceTwisterElements)Enum.Parse (typeof(GameEnums.DiceTwisterElements), strElement, true);
		switch (uielement) {
			case GameEnums.DiceTwisterElements.Btn_LeaveRoom:
				this.LeaveRoom ();
				break;
			case GameEnums.DiceTwisterElements.Btn_Refresh:
				this.RefreshButtonClicked ();
				break;
			case GameEnums.DiceTwisterElements.Btn_PlayGame:
				this.PlayGame ();
				break;
			case GameEnums.DiceTwisterElements.Btn_Rebet:
				this.Rebet ();
				break;
			case GameEnums.DiceTwisterElements.Btn_ClearBet:
				this.ClearBet ();
				break;
			case GameEnums.DiceTwisterElements.Btn_DoubleBet:
				this.DoubleBet ();
				break;
			case GameEnums.DiceTwisterElements.Btn_History:
				ShowHistory ();
				break;
			case GameEnums.DiceTwisterElements.Btn_GameRules:
				ShowGameRules ();
				break;
		}
	}

	protected override void EnableBetRegions(bool enabled) {
			// Switches every region of every bet type together.
			foreach (List<BetRegion> betRegions in this.dictBetRegions.Values) {
			foreach (BetRegion betregion in betRegions) {
				betregion.GetComponent<Button> ().interactable = enabled;		
			}
			}

	}

	protected void StartPlayingGame() {
		PlayAudio (this.SpinSound, true);
		for (int i = 0; i < Dice.Length; i++) {
			Dice [i].GetComponent<DiceRollScript> ().StartRolling ();
		}
	}

	protected override void SetBalanceText(string text) {
		uiView.SetElementText (GameEnums.DiceTwisterElements.Lbl_Balance, text);
	}

	protected override void UpdateHistory() {
		AppendPrevResult ();
		List<string> history = new List<string> (5);
		// A row of five columns: a running serial number, hand id, the three dice, total bet and
		// win amount.
		history.Add ((++history_sno).ToString ());
		history.Add (HandId);
		history.Add (String.Format ("{0}     {1}     {2}", Results [0], Results [1], Results [2]));
		history.Add(totalBetPlaced.ToString());
		history.Add (WinningAmount.ToString());
		History.UpdateHistory (history);

	}

	private void AppendPrevResult() {
		// The four columns are created on the first call.
		if (this.prevResults.Count == 0) {
			this.prevResults.Add (0, new LinkedList<string> ());
			this.prevResults.Add (1, new LinkedList<string> ());
			this.prevResults.Add (2, new LinkedList<string> ());
			this.prevResults.Add (3, new LinkedList<string> ());
		}
		for (int i = 0; i < Results.Length; i++) {
			this.prevResults [i].AddLast (Results [i].ToString());
			// Each die's column keeps only its 8 newest values; the ninth roll drops the oldest.
			if (prevResults[i].Count > 8) {
				this.prevResults[i].RemoveFirst ();
			}
		}
		this.prevResults[3].AddLast(Results.Sum().ToString());
		for (int i = 0; i < Results.Length; i++) {
			if (this.prevResults[3].Count > 8) {
				this.prevResults[3].RemoveFirst ();
			}
		}

		// Rebuilds every label with the oldest value at the top and one value per line.
		foreach (KeyValuePair<int, LinkedList<string>> prevResult in this.prevResults) {
			this.PreviousResultsLabel[prevResult.Key].text = "";
			int s = 0;
			foreach (string text in prevResult.Value.Cast<string>().Take(9)) {
				if (s > 0) {
					this.PreviousResultsLabel[prevResult.Key].text += "\n";
				}
				this.PreviousResultsLabel[prevResult.Key].text += text;
				s++;
			}
		}
	}

	protected override void ShowAlert(string msg, bool permanent = false) {
		Debug.Log ("Show alert method "+msg);
		// Another non-permanent alert is dropped while a message is showing, but a permanent one
		// always replaces it. Non-permanent alerts hide after 1.5 seconds, and the coroutine is
		// started by name so StopCoroutine("HideAlert") can cancel it.
		if (!bMsgDirty | permanent) {
			bMsgDirty = true;
			uiView.SetElementActive (GameEnums.DiceTwisterElements.AlertBox, true);
			uiView.SetElementText (GameEnums.DiceTwisterElements.Lbl_AlertMsg, msg);
			if (!permanent)
				StartCoroutine ("HideAlert");
		}
	}
	private void ShowAlertNw(string msg,int type) {
	
			// Ignores bMsgDirty, so it always shows.
			uiView.SetElementActive (GameEnums.DiceTwisterElements.AlertBox, true);
			uiView.SetElementText (GameEnums.DiceTwisterElements.Lbl_AlertMsg, msg);
			if (type == 2)
				StartCoroutine ("hideNetworkAlert");
	
	}

	IEnumerator HideAlert() {
		yield return new WaitForSeconds (1.5f);
		HideAlertBox ();
	}

	IEnumerator hideNetworkAlert() {
		yield return new WaitForSeconds (2);
		HideAlertBox ();
		networkManager.reLoadLoginScreen ();
	}

	protected override void HideAlertBox() {
		uiView.SetElementText (GameEnums.DiceTwisterElements.Lbl_AlertMsg, "");
		uiView.SetElementActive (GameEnums.DiceTwisterElements.AlertBox, false);
		bMsgDirty = false;
	}


	protected override void ShowWinningScreen(string msg) {
		// Cancels a pending alert hide and takes the message area before showing the win screen.
		if (bMsgDirty) {
			StopCoroutine ("HideAlert");
			HideAlertBox ();
		}
		bMsgDirty = true;
		uiView.SetElementActive (GameEnums.DiceTwisterElements.WinScreen, true);
		uiView.SetElementText (GameEnums.DiceTwisterElements.Lbl_WinMsg, msg);
		StartCoroutine (HideWinningScreen ());
	}

	IEnumerator HideWinningScreen() {
		yield return new WaitForSeconds (1.5f);
		HideWinScreen ();
		// Ends the round and re-enables buttons after 1.5 seconds. bMsgDirty is released 0.1
		// seconds later, so alerts stay blocked a little longer.
		IsGameInProgress = false;
		EnableButtons ();
		yield return new WaitForSeconds (0.1f);
		bMsgDirty = false;
	}

	private void HideWinScreen() {
		uiView.SetElementText (GameEnums.DiceTwisterElements.Lbl_WinMsg, "");
		uiView.SetElementActive (GameEnums.DiceTwisterElements.WinScreen, false);
	}

	protected override void ShowLoosingScreen(string msg) {
		// Same hand-over as ShowWinningScreen, for the lose screen.
		if (bMsgDirty) {
			StopCoroutine ("HideAlert");
			HideAlertBox ();
		}
		bMsgDirty = true;
		uiView.SetElementActive (GameEnums.DiceTwisterElements.looseScreen, true);
		StartCoroutine (HideLoosingScreen ());
	}

	IEnumerator HideLoosingScreen() {
		yield return new WaitForSeconds (1.5f);
		HideLooseScreen ();
		IsGameInProgress = false;
		EnableButtons ();
		yield return new WaitForSeconds (0.1f);
		bMsgDirty = false;
	}

	private void HideLooseScreen() {
		uiView.SetElementActive (GameEnums.DiceTwisterElements.looseScreen, false);
	}

	protected override void EnableLeaveTableButton(bool enabled) {
		uiView.SetElementButtonEnabled (GameEnums.DiceTwisterElements.Btn_LeaveRoom, enabled);
	}

	protected override void EnablePlayButton(bool enabled) {
		uiView.SetElementActive (GameEnums.DiceTwisterElements.Btn_PlayGame, enabled);
	}

	protected override void EnableRebetButton(bool enabled) {
		if (enabled) {
			// Clearing bMsgDirty first makes the replay prompt show even while another message is
			// up.
			bMsgDirty = false;
			ShowAlert ("Please click on Replay button");
		}
		uiView.SetElementActive (GameEnums.DiceTwisterElements.Btn_Rebet, enabled);
	}

	protected override void EnableClearButton(bool enabled) {
		uiView.SetElementActive (GameEnums.DiceTwisterElements.Btn_ClearBet, enabled);
	}

	protected override void EnableDoubleButton(bool enabled) {
		uiView.SetElementActive (GameEnums.DiceTwisterElements.Btn_DoubleBet, enabled);
	}

	protected override void EnableRefreshButton (bool enabled)
	{
		uiView.SetElementActive (GameEnums.DiceTwisterElements.Btn_Refresh, enabled);
	}

	protected override void EnableGameRulesButton (bool enabled)
	{
		uiView.SetElementButtonEnabled (GameEnums.DiceTwisterElements.Btn_GameRules, enabled);
	}

	protected override void EnableHistoryButton (bool enabled)
	{
		uiView.SetElementButtonEnabled (GameEnums.DiceTwisterElements.Btn_History, enabled);
	}

	protected override void SetHandId(string handid) {
		uiView.SetElementText (GameEnums.DiceTwisterElements.Lbl_HandId, handid);
	}

	protected override void SetTotalBetLabel(double betamt) {
		// -1 blanks the label. Whole amounts show without decimals, for example 25 gives "25", and
		// other amounts use specifier.
		uiView.SetElementText (GameEnums.DiceTwisterElements.Lbl_BetAmt, betamt != -1 ? String.Format (betamt % 1 == 0 ? betamt.ToString() : betamt.ToString(specifier)) : "");
	}

	protected override void SetWinningAmount(double winamt) {
		uiView.SetElementText (GameEnums.DiceTwisterElements.Lbl_WinAmt, winamt != -1 ? String.Format (winamt % 1 == 0 ? winamt.ToString() : winamt.ToString(specifier)) : "");
	}

	protected override void SetRefreshSprite(Sprite sprite) {
		uiView.SetElementSprite (GameEnums.DiceTwisterElements.Btn_Refresh, sprite);
	}

	protected override void SetRebetSprite(Sprite sprite) {
		uiView.SetElementSprite (GameEnums.DiceTwisterElements.Btn_Rebet, sprite);
	}

	protected override void SetReplaySprite(Sprite sprite) {
		uiView.SetElementSprite (GameEnums.DiceTwisterElements.Btn_PlayGame, sprite);
	}

	protected override bool IsRefreshButtonEnabled() {
		return uiView.IsElementButtonEnabled (GameEnums.DiceTwisterElements.Btn_Refresh);
	}

	protected override bool IsDoubleButtonEnabled() {
		return uiView.IsElementButtonEnabled (GameEnums.DiceTwisterElements.Btn_DoubleBet);
	}

	protected override bool IsClearButtonEnabled() {
		return uiView.IsElementButtonEnabled (GameEnums.DiceTwisterElements.Btn_ClearBet);
	}

	/// <summary>
	/// Called when a user places mouse over the dice number
	/// </summary>
	private void OnMouseOver() {
		// Unity calls this each frame while the pointer is over this object's collider. It
		// activates the object tagged "straightbets".
		hilightImg = GameObject.FindWithTag("straightbets");
			hilightImg.SetActive (true);


	}

}
