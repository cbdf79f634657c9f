/*
 * Runs a timed three-dice betting table on top of BetRegionGameLogicTimer, reacting to server
 * extension responses and updating the screen through uiView. Start creates result storage, finds
 * the tagged NetworkManager, subscribes to its responses, then fills in the player name, balance
 * and a column history of past rolls. A PMR response starts the dice rolling and stores the three
 * faces in Results. A later MR response reads outcome flags and uses those stored faces to record
 * in dictWinnings which bet regions won; ShowResult highlights them and ResetResult clears them.
 * Bet limits, payouts, chip refreshes and rejected bets arrive as further commands, and the alert,
 * win and lose overlays share bMsgDirty so they do not overlap.
 */
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DiceTwisterTimerGameLogic : BetRegionGameLogicTimer
{
    /// <summary>
    /// Bet regions touched by the current round's outcome, mapped to whether each should be shown
    /// as won; filled by SetResults, read by HighlightResults, emptied by ResetHighlights.
    /// </summary>
    private Dictionary<BetRegion, bool> dictWinnings = new Dictionary<BetRegion, bool>(11);
	public GameObject hilightImg;
    public Transform[] Dice;
    public GameObject HighlightSprites;

    public GameObject androidIcon;
	public Text appMessage;
    /// <summary>
    /// One-shot guard so pastResult loads the server's past rolls only once per instance.
    /// </summary>
    private bool ispastResult = true;
    /// <summary>
    /// Set by the BETDETAILS response; it stays 0 until then, and in that state
    /// IsMaxPlaysOnBetTypeReached rejects every new straight bet because 0 &gt;= 0.
    /// </summary>
    private int MaxStraightPlays;
    public Text[] PreviousResultsLabel;
    /// <summary>
    /// Keys 0, 1 and 2 hold each die's recent faces and key 3 holds their sums, each capped at the
    /// 8 newest entries.
    /// </summary>
    private Dictionary<int, LinkedList<string>> prevResults;
    /// <summary>
    /// Serial number for history rows; it advances only when a row is actually written.
    /// </summary>
    int history_sno;
    #region overridden base class methods

	/// <summary>
	/// Order matters: Results and prevResults must exist before pastResult fills them, and
	/// InitServer assigns networkManager, which the name and balance calls then read.
	/// </summary>
	void Start()
    {
        Results = new int[3];
        prevResults = new Dictionary<int, LinkedList<string>>();

        SetHighlights();
        InitServer();

        Init();

        SetPlayerName(networkManager.userID);
        SetBalance(networkManager.DRealChips, true);
        pastResult();
    }

    protected void SetPlayerName(string userid) {
        uiView.SetElementText(GameEnums.DiceTwisterElements.Lbl_PlayerName, userid);
    }

    private void SetHighlights()
    {
    }

    /// <summary>
    /// Restores every region recorded this round to a white image with a transparent normal colour,
    /// then empties the map so the next round starts fresh.
    /// </summary>
    private void ResetHighlights() {
        foreach (BetRegion bet in dictWinnings.Keys) {
            Button b = bet.GetComponent<Button>();
            b.image.color = Color.white;
            ColorBlock cb = b.colors;
            cb.normalColor = new Color(1f, 1f, 1f, 0);
            b.colors = cb;
        }
        dictWinnings.Clear();
    }

    /// <summary>
    /// The server listener is attached to the shared NetworkManager found by tag, so SetGameTime
    /// has to run after that lookup.
    /// </summary>
    private void InitServer()
    {
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        networkManager.SfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, new EventListenerDelegate(OnGameMoveResponse));

        SetGameTime();
    }

	public void downloadApp() {
		Application.OpenURL("http://downloads.example/unity/sfs/download/casino.apk");
	}
   
	/// <summary>
	/// Copies the timing values from the network manager before the zone timer is set.
	/// </summary>
	public void SetGameTime(){
        timervalue = networkManager.getTimeValue; 
        gametime = networkManager.GameTime;
        effectstime = networkManager.EffectsTime;
		timer.SetZoneTime();
	}
    /// <summary>
    /// Base initialisation runs first, then the network manager is notified and any leftover alert,
    /// win or lose overlay is hidden.
    /// </summary>
    protected override void OnPostInit()
    {
        base.OnPostInit();
        networkManager.OnPostInitGame();

        HideAlertBox();
        HideWinScreen();
        HideLooseScreen();
    }

	/// <summary>
	/// A fresh delegate for the same method and instance compares equal to the one added in
	/// InitServer, which lets it stand in for the removal.
	/// </summary>
	void OnDestroy()
	{
		networkManager.SfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, new EventListenerDelegate(OnGameMoveResponse));
	}

	/// <summary>
	/// When the socket is down, alert type 2 shows and, after 3 seconds, HideAlertNetwork reloads
	/// the login screen.
	/// </summary>
	protected override void CheckNetwork(){
		if(networkManager && !networkManager.SfxServer.IsConnected)
		{
			showAlertBox("Please Wait Network is not Responding", 2);	
		}		
	}

    /// <summary>
    /// Each command is handled inside its own try block, so a missing key or a parse failure drops
    /// that command's update silently instead of throwing out of the event.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        // The listener sits on the shared network manager, so responses that arrive while another
        // scene is loaded are ignored.
        if (!Application.loadedLevelName.Equals("DiceTwisterTimer"))
            return;

        string _cmd = (string)evt.Params["cmd"];
        _cmd = _cmd.ToUpper();
        ISFSObject _params = (SFSObject)evt.Params["params"];

        // PMR starts the roll and stores the faces; the MR handler later relies on these Results
        // values to decide which straight regions won.
        if (_cmd == "PMR")
        {
            
            try
            {
                StartPlayingGame();
                SetCorrectTimer(GameTime);
                string result1 = _params.GetUtfString("dice1result");
                string result2 = _params.GetUtfString("dice2result");
                string result3 = _params.GetUtfString("dice3result");
                SetResultsPMR(result1, result2, result3);
            }
            catch (Exception) { }
        }
        else if (_cmd == "MR")
        {
            try
            {
                // The outcome flags are parsed independently of the money fields below, so a
                // failure in SetResults still lets hand id and win amount be stored.
                isMRCame = true; 
                string dicetotal = _params.GetUtfString("dicestotal");
                string totalflag = _params.GetUtfString("totalflag");
                string hmlflag = _params.GetUtfString("hmlflag");
                string eomflag = _params.GetUtfString("eomflag");
                string facesflag = _params.GetUtfString("facesflag");
                try{
                	SetResults(dicetotal, totalflag, hmlflag, eomflag, facesflag);
                }catch (Exception) { }
            }
            catch(Exception e) { Debug.LogError("Check MR Results:  "+e.Message); }
            
            try
            {
                string handid = _params.GetUtfString("handid");
                double realchips = double.Parse(_params.GetUtfString("realchips"));
                WinningAmount = double.Parse(_params.GetUtfString("winamount"));
                HandId = handid;
            }
            catch (Exception) { }
        }
        else if (_cmd == "INVALID_BET")
        {
            // Only this comment text triggers the type 10 alert, which leaves the room after 3
            // seconds; other invalid-bet reasons show nothing.
            if (_params.GetUtfString("comment").Equals("Request Arrived At Invalid Time", StringComparison.OrdinalIgnoreCase))
            {
                showAlertBox("Play request did not reach the server in time,Play amount not deducted", 10);
            }

        }else if(_cmd == "REFRESHCHIPS"){
            try
            {
				double realchips = _params.GetDouble("realchips");
                double refreshAmount = _params.GetDouble("refreshAmount");
				// Both amounts are rounded to two decimals before display, for example 10.456
				// becomes 10.46.
				realchips = System.Math.Round(realchips, 2);
				refreshAmount = System.Math.Round(refreshAmount, 2);
                OnReceivedRefreshChips(realchips, refreshAmount);
            }
            catch(Exception) { }
        }
        else if (_cmd == "PAYOUTDETAILS")
        {
            try
            {
                double OneOfAKindBetsPayout = _params.GetDouble("ONEOFAKINDBETSPAY");
                double TwoOfAKindBetsPayout = _params.GetDouble("TWOOFAKINDBETSPAY");
                double ThreeOfAKindBetsPayout = _params.GetDouble("THREEOFAKINDBETSPAY");
                // Each array is ordered hi, mid, low or even, odd, mix, matching the indices
                // SetResults uses for categories 2 and 3.
                double[] HighBetsPayout = { _params.GetDouble("HIGHBETSPAY"), _params.GetDouble("MIDBETSPAY"), _params.GetDouble("LOWBETSPAY") };
                double[] EvenBetsPayout = { _params.GetDouble("ALLEVENBETSPAY"), _params.GetDouble("ALLODDBETSPAY"), _params.GetDouble("MIXBETSPAY") };
                double[] TotalBetsPayout = _params.GetDoubleArray("total");

                SetPayoutDetails(1, OneOfAKindBetsPayout); 
                SetPayoutDetails(2, HighBetsPayout);
                SetPayoutDetails(3, EvenBetsPayout);
                SetPayoutDetails(4, TotalBetsPayout);
                // The flattened order is one, two and three of a kind, hi, mid, low, even, odd,
                // mix, then every total payout, so GameRules sees values by position.
                List<double> payoutDetails = new List<double>();
                payoutDetails.Add(OneOfAKindBetsPayout);
                payoutDetails.Add(TwoOfAKindBetsPayout);
                payoutDetails.Add(ThreeOfAKindBetsPayout);
                foreach (double val in HighBetsPayout)
                    payoutDetails.Add(val);
                foreach (double val in EvenBetsPayout)
                    payoutDetails.Add(val);
                foreach (double val in TotalBetsPayout)
                    payoutDetails.Add(val);

                GameRules.UpdatePayoutDetails(payoutDetails);
            }
            catch (Exception) { }
        }
        else if (_cmd == "BETDETAILS")
        {
            try
            {
                MinBetLimit = _params.GetDouble("MINBET");
                MaxBetLimit = _params.GetDouble("MAXBET");
                MaxStraightPlays = _params.GetInt("MAXSTRAIGHTPLAYS");

                double betMin = MinBetLimit;
                double betMax = MaxBetLimit;
                double tabMin = MinBetLimit;
                double tabMax = MaxBetLimit;
                double trppMin = MinBetLimit;
                double trppMax = MaxBetLimit;
                double dblMin = MinBetLimit;
                // The fourth category takes the table minimum but a fixed maximum of 2500 rather
                // than MaxBetLimit.
                double dblMax = 2500;

                SetMinMaxBet();
                SetBetDetails(1, betMin, betMax);
                SetBetDetails(2, tabMin, tabMax);
                SetBetDetails(3, trppMin, trppMax);
                SetBetDetails(4, dblMin, dblMax);
            }
            catch (Exception) { }
        }
    }

    private void SetMinMaxBet() {
        uiView.SetElementText(GameEnums.DiceTwisterElements.Lbl_MinBet, String.Format("Min Play: " + MinBetLimit.ToString()));
        uiView.SetElementText(GameEnums.DiceTwisterElements.Lbl_MaxBet, String.Format("Max Play: " + MaxBetLimit.ToString()));
    }
    /// <summary>
    /// Faces are set to -1 so no stale value remains, the total label is blanked and last round's
    /// highlights are removed.
    /// </summary>
    protected override void ResetResult()
    {
        for(int i=0; i<Results.Length; ++i)
            Results[i] = -1;

        SetTotalScore("");

        ResetHighlights();
    }

    private void HighlightBetRegion(BetRegion bet, bool won)
    {
        if (won)
        {
            Button b = bet.GetComponent<Button>();
            b.image.color = Color.green;
            ColorBlock cb = b.colors;
            cb.normalColor = new Color(1f, 1f, 1f, 0.75f);
            b.colors = cb;
        }
    }

    private void HighlightResults() {
        foreach (var region in dictWinnings) {
            HighlightBetRegion(region.Key, region.Value);
        }
    }
    /// <summary>
    /// The total is the plain sum of the three faces, for example 2 + 5 + 6 gives 13.
    /// </summary>
    protected override void ShowResult()
    {
        int total = Results.Sum();
        SetTotalScore(total.ToString());

        HighlightResults();
    }
    
    /// <summary>
    /// Dice needs at least as many entries as Results, because each die's roll script receives the
    /// face at the same index.
    /// </summary>
    private void SetResultsPMR(string result1, string result2, string result3)
    {
        try
        {
            Results[0] = int.Parse(result1);
            Results[1] = int.Parse(result2);
            Results[2] = int.Parse(result3);

            for(int i = 0; i < Results.Length; i++) {
                Dice[i].GetComponent<DiceRollScript>().Result = Results[i];
            }
            
        }
        catch (Exception)
        {
            Debug.Log("exceptin while result processing ");
        }
    }
    
    /// <summary>
    /// Category 1 holds straights by face, 2 hi/mid/low, 3 even/odd/mix and 4 totals by index. Add
    /// throws on a region already in the map, and the outer catch then skips every later category.
    /// </summary>
    private void SetResults(string diceTotal, string totalflag, string hmlflag, string eomflag, string facesflag)
    {
        try
        {
            BetRegion betTemp = null;
            //for straights
            string[] _facesflag = facesflag.Split(',');
            int[] faces = new int[_facesflag.Length];
            for (int i = 0; i < _facesflag.Length; ++i)
            {
                if (_facesflag[i].Equals("none")) continue;
                faces[i] = int.Parse(_facesflag[i].Substring(_facesflag[i].Length - 1));
            }

            bool won = false;
            // Each die's face picks its straight region, which counts as won when that face
            // appears among the winning faces.
            for(int i = 0; i < Results.Length; i++) {
                betTemp = GetBetRegion(1, Results[i]);
                won = false;
                if(faces.Contains(Results[i]))
                    won = true;

                // When two dice show the same face they share one region, so only the first die's
                // entry is kept.
                if (!dictWinnings.ContainsKey(betTemp))
                    dictWinnings.Add(betTemp, won);
            }

            //for HML
            int HML_index = -1;
            switch (hmlflag.ToLower())
            {
                case "hi":
                    HML_index = 0;
                    break;
                case "mid":
                    HML_index = 1;
                    break;
                case "low":
                    HML_index = 2;
                    break;
            }
            if (HML_index >= 0)
            {
                betTemp = GetBetRegion(2, HML_index);
                // Hi/mid/low, even/odd/mix and total regions are marked won only when the player
                // has a bet on them, so HighlightBetRegion colours nothing the player skipped.
                dictWinnings.Add(betTemp, (betTemp.BetInfo.totalBetPlaced > 0));
            }

            //for EOM
            int EOM_index = -1;
            switch (eomflag.ToLower())
            {
                case "even":
                    EOM_index = 0;
                    break;
                case "odd":
                    EOM_index = 1;
                    break;
                case "mix":
                    EOM_index = 2;
                    break;
            }
            if (EOM_index >= 0)
            {
                betTemp = GetBetRegion(3, EOM_index);
                dictWinnings.Add(betTemp, (betTemp.BetInfo.totalBetPlaced > 0));
            }

            //for total
            int total_index = -1;
            // A total flag of "none" leaves the index at -1 and no total region is recorded.
            if(!totalflag.Equals("none"))
                total_index = int.Parse(totalflag);
            if (total_index >= 0)
            {
                betTemp = GetBetRegion(4, total_index);
                dictWinnings.Add(betTemp, (betTemp.BetInfo.totalBetPlaced > 0));
            }
        }
        catch (Exception) { }
    }

    /// <summary>
    /// The straight-bet cap is checked before the base rules, and a rejection shows a temporary
    /// alert.
    /// </summary>
    public override bool IsBetValid(BetRegion bet)
    {
        if (IsMaxPlaysOnBetTypeReached(bet))
        {
            ShowAlert("Player can place max " + MaxStraightPlays + " Straight bets", false);
            return false;
        }
        return base.IsBetValid(bet);
    }

    /// <summary>
    /// Only bet type 1 is capped. Adding more to a region already in betsPlaced is always allowed;
    /// otherwise, with a cap of 3, two other straights allow the bet and three reject it.
    /// </summary>
    private bool IsMaxPlaysOnBetTypeReached(BetRegion bet)
    {
        if (bet.BetInfo.betType == 1)
        {
            int existingCount = 0;
            foreach (BetRegion betPlaced in betsPlaced)
            {
                if (betPlaced.Equals(bet)) //already placed on this bet region
                    return false;

                if (betPlaced.BetInfo.betType == bet.BetInfo.betType)
                {
                    existingCount++;
                }
            }
            if (existingCount >= MaxStraightPlays)
                return true;
        }
        return false;
    }

    public override void OnButtonClicked(string strElement)
    {
        // Element names match case-insensitively; a name outside the enum makes Enum.Parse throw
        // ArgumentException.
        GameEnums.DiceTwisterElements element = (GameEnums.DiceTwisterElements)Enum.Parse(typeof(GameEnums.DiceTwisterElements), strElement, true);
        switch (element)
        {
            case GameEnums.DiceTwisterElements.Btn_LeaveRoom:
                LeaveRoom();
                break;
            case GameEnums.DiceTwisterElements.Btn_Refresh:
                RefreshButtonClicked();
                break;
            case GameEnums.DiceTwisterElements.Btn_PlayGame:
                PlayGame();
                break;
            case GameEnums.DiceTwisterElements.Btn_Rebet:
                Rebet();
                break;
            case GameEnums.DiceTwisterElements.Btn_ClearBet:
                ClearBet();
                break;
            case GameEnums.DiceTwisterElements.Btn_DoubleBet:
                DoubleBet();
                break;
            case GameEnums.DiceTwisterElements.Btn_History:
                ShowHistory();
                break;
            case GameEnums.DiceTwisterElements.Btn_GameRules:
                ShowGameRules();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Toggles the Button on every region in every list of dictBetRegions.
    /// </summary>
    protected override void EnableBetRegions(bool enabled)
    {
        foreach (List<BetRegion> bets in dictBetRegions.Values)
        {
            foreach (BetRegion bet in bets)
            {
                Button button = bet.GetComponent<Button>();
                button.interactable = enabled;
            }
        }
    }

    /// <summary>
    /// Starts the spin sound and sets every die rolling; the faces arrive afterwards through
    /// SetResultsPMR.
    /// </summary>
    protected void StartPlayingGame() {
        PlayAudio(SpinSound, true);

        for (int i = 0; i < Dice.Length; i++) {
            Dice[i].GetComponent<DiceRollScript>().StartRolling();
        }
    }

    protected override void SetBalanceText(string text)
    {
        uiView.SetElementText(GameEnums.DiceTwisterElements.Lbl_Balance, text);
    }

    /// <summary>
    /// The column history is updated every round, but a hand id of "0" skips the table row and
    /// leaves the serial number unchanged.
    /// </summary>
    protected override void UpdateHistory()
    {
        AppendPrevResult();
        if (!HandId.Equals("0"))
        {
            List<string> items = new List<string>(5);
            items.Add((++history_sno).ToString());
        	items.Add(HandId);
            // The three faces share one cell, separated by spaces.
            items.Add(String.Format("{0}     {1}     {2}", Results[0], Results[1], Results[2]));
            items.Add(totalBetPlaced.ToString());
            items.Add(WinningAmount.ToString());
            History.UpdateHistory(items);
        }
    }
    
    /// <summary>
    /// If a later face fails to parse, the earlier ones are already overwritten and the rest keep
    /// their old values, yet the row is still appended.
    /// </summary>
    private void SetResultsPast(string result1, string result2, string result3)
    {
        try
        {
            Results[0] = int.Parse(result1);
            Results[1] = int.Parse(result2);
            Results[2] = int.Parse(result3);
        }
        catch (Exception)
        {
            Debug.Log("exceptin while result processing ");
        }
        AppendPastResult();
    }

	/// <summary>
	/// Each stored past result is a string such as "2-5-6", split on '-' into three faces; an entry
	/// with fewer parts is caught and skipped.
	/// </summary>
	private void pastResult(){
		if(ispastResult){
			ispastResult = false;
			if(networkManager.gamePastResult.Count>0){
				foreach(string value in networkManager.gamePastResult){
					try{
						SetResultsPast(value.Split('-')[0],value.Split('-')[1],value.Split('-')[2]);
					 }catch{ Debug.Log("exception came in pastresult");
					 }
				}
			}
		}
	}
    /// <summary>
    /// Appends the current faces and their sum to the four columns, drops the oldest beyond 8, and
    /// rewrites each label newest-last, one value per line.
    /// </summary>
    private void AppendPastResult()
    {
        if(prevResults.Count==0)
        {
            prevResults.Add(0,new LinkedList<string>());
            prevResults.Add(1,new LinkedList<string>());
            prevResults.Add(2,new LinkedList<string>());
            prevResults.Add(3,new LinkedList<string>());
        }
        for (int i = 0; i < Results.Length; i++)
        {
            prevResults[i].AddLast(Results[i].ToString());
            if (prevResults[i].Count > 8)
            {
                prevResults[i].RemoveFirst();
            }
        }
        // Column 3 stores the sum, for example 13 for 2, 5 and 6.
        prevResults[3].AddLast(Results.Sum().ToString());
        for (int i = 0; i < Results.Length; i++)
        {
            if (prevResults[3].Count > 8)
            {
                prevResults[3].RemoveFirst();
            }
        }
        foreach (KeyValuePair<int, LinkedList<string>> resultPair in prevResults)
        {
            // PreviousResultsLabel needs at least four entries, one per key in prevResults.
            PreviousResultsLabel[resultPair.Key].text = "";
            int iterations = 0;
            
            
            IEnumerable<string> history = resultPair.Value.Cast<string>().Take(9);
            foreach (string result in history)
            {
                if (iterations > 0)
                    PreviousResultsLabel[resultPair.Key].text += "\n";
                PreviousResultsLabel[resultPair.Key].text += result;
                iterations++;
            }
        }

    }

    /// <summary>
    /// Performs the same column update as AppendPastResult; UpdateHistory uses it for live rounds,
    /// while startup history goes through AppendPastResult.
    /// </summary>
    private void AppendPrevResult()
    {
        if(prevResults.Count==0)
        {
            prevResults.Add(0,new LinkedList<string>());
            prevResults.Add(1,new LinkedList<string>());
            prevResults.Add(2,new LinkedList<string>());
            prevResults.Add(3,new LinkedList<string>());
        }
        for (int i = 0; i < Results.Length; i++)
        {
            prevResults[i].AddLast(Results[i].ToString());
            if (prevResults[i].Count > 8)
            {
                prevResults[i].RemoveFirst();
            }
        }
        prevResults[3].AddLast(Results.Sum().ToString());
        for (int i = 0; i < Results.Length; i++)
        {
            if (prevResults[3].Count > 8)
            {
                prevResults[3].RemoveFirst();
            }
        }
        foreach (KeyValuePair<int, LinkedList<string>> resultPair in prevResults)
        {
            PreviousResultsLabel[resultPair.Key].text = "";
            int iterations = 0;
            
            IEnumerable<string> history = resultPair.Value.Cast<string>().Take(9);
            foreach (string result in history)
            {
                if (iterations > 0)
                    PreviousResultsLabel[resultPair.Key].text += "\n";
                PreviousResultsLabel[resultPair.Key].text += result;
                iterations++;
            }
        }
    }

    /// <summary>
    /// Unless permanent, a new alert is dropped while another message is showing; permanent alerts
    /// always replace it and stay until hidden.
    /// </summary>
    protected override void ShowAlert(string msg, bool permanent = false)
    {
        if(!bMsgDirty || permanent)
        {
            bMsgDirty = true;
    
            uiView.SetElementActive(GameEnums.DiceTwisterElements.AlertBox, true);
            uiView.SetElementText(GameEnums.DiceTwisterElements.Lbl_AlertMsg, msg);

            if (!permanent)
                StartCoroutine("HideAlert");
        }
    }

    /// <summary>
    /// Type 1 hides after 1.5 seconds, type 2 reloads the login screen after 3 seconds, type 10
    /// leaves the room after 3 seconds; any other type stays up.
    /// </summary>
    protected override void showAlertBox(string msg, int type)
    {
        uiView.SetElementActive(GameEnums.DiceTwisterElements.AlertBox, true);
        uiView.SetElementText(GameEnums.DiceTwisterElements.Lbl_AlertMsg, msg);
        if (type == 1)
            StartCoroutine(HideAlert());
        if (type == 2)
            StartCoroutine(HideAlertNetwork());
    	if(type==10)
    		StartCoroutine(HideAlertInvalid());
    }

	IEnumerator HideAlertInvalid(){
		yield return new WaitForSeconds(3);
		hideAlertBox();
		LeaveRoom();
	}
	IEnumerator HideAlertNetwork(){
		yield return new WaitForSeconds(3);
		hideAlertBox();
		networkManager.reLoadLoginScreen();
	}
	/// <summary>
	/// Unlike HideAlertBox, it leaves bMsgDirty untouched.
	/// </summary>
	private void hideAlertBox()
	{
		uiView.SetElementText(GameEnums.DiceTwisterElements.Lbl_AlertMsg, "");
		uiView.SetElementActive(GameEnums.DiceTwisterElements.AlertBox, false);
	}

	
	IEnumerator HideAlert()
	{
		yield return new WaitForSeconds(1.5f);
		HideAlertBox();
	}

    protected override void HideAlertBox()
    {
        uiView.SetElementText(GameEnums.DiceTwisterElements.Lbl_AlertMsg, "");
        uiView.SetElementActive(GameEnums.DiceTwisterElements.AlertBox, false);

        bMsgDirty = false;
    }

    /// <summary>
    /// A pending alert and its timer are cleared first so the win screen owns bMsgDirty.
    /// </summary>
    protected override void ShowWinningScreen(string msg)
    {
        if(bMsgDirty)
        {
            StopCoroutine("HideAlert");
            HideAlertBox();
        }

        bMsgDirty = true;

        uiView.SetElementActive(GameEnums.DiceTwisterElements.WinScreen, true);
        uiView.SetElementText(GameEnums.DiceTwisterElements.Lbl_WinMsg, msg);

        StartCoroutine(HideWinningScreen());
    }

    /// <summary>
    /// The game is marked finished and buttons return after 1.5 seconds; bMsgDirty clears 0.1
    /// seconds later, so alerts stay blocked during that gap.
    /// </summary>
    IEnumerator HideWinningScreen()
    {
        yield return new WaitForSeconds(1.5f);

        HideWinScreen();

        IsGameInProgress = false;
        EnableButtons();

        yield return new WaitForSeconds(0.1f);
        bMsgDirty = false;
    }

    private void HideWinScreen()
    {
        uiView.SetElementText(GameEnums.DiceTwisterElements.Lbl_WinMsg, "");
        uiView.SetElementActive(GameEnums.DiceTwisterElements.WinScreen, false);
    }

	/// <summary>
	/// Follows the same sequence as the win screen, but shows no message text.
	/// </summary>
	protected override void ShowLoosingScreen(string msg)
    {
        if(bMsgDirty)
        {
            StopCoroutine("HideAlert");
            HideAlertBox();
        }

        bMsgDirty = true;

        uiView.SetElementActive(GameEnums.DiceTwisterElements.looseScreen, true);

        StartCoroutine(HideLoosingScreen());
    }

    IEnumerator HideLoosingScreen()
    {
        yield return new WaitForSeconds(1.5f);

        HideLooseScreen();

        IsGameInProgress = false;
        EnableButtons();

        yield return new WaitForSeconds(0.1f);
        bMsgDirty = false;
    }

    private void HideLooseScreen()
    {
        uiView.SetElementActive(GameEnums.DiceTwisterElements.looseScreen, false);
    }

    protected override void EnableLeaveTableButton(bool enabled)
    {
        uiView.SetElementButtonEnabled(GameEnums.DiceTwisterElements.Btn_LeaveRoom, enabled);
    }

    protected override void EnablePlayButton(bool enabled)
    {
        
    }

    protected override void EnableRebetButton(bool enabled)
    {
        uiView.SetElementActive(GameEnums.DiceTwisterElements.Btn_Rebet, enabled);
    }

    protected override void EnableClearButton(bool enabled)
    {
        uiView.SetElementActive(GameEnums.DiceTwisterElements.Btn_ClearBet, enabled);
    }

    protected override void EnableDoubleButton(bool enabled)
    {
        uiView.SetElementActive(GameEnums.DiceTwisterElements.Btn_DoubleBet, enabled);
    }

    protected override void EnableRefreshButton(bool enabled)
    {
        uiView.SetElementActive(GameEnums.DiceTwisterElements.Btn_Refresh, enabled);
    }

    protected override void EnableGameRulesButton(bool enabled)
    {
        uiView.SetElementButtonEnabled(GameEnums.DiceTwisterElements.Btn_GameRules, enabled);
    }

    protected override void EnableHistoryButton(bool enabled)
    {
        uiView.SetElementButtonEnabled(GameEnums.DiceTwisterElements.Btn_History, enabled);
    }

    protected override void SetHandId(string handid)
    {
        uiView.SetElementText(GameEnums.DiceTwisterElements.Lbl_HandId, handid);
    }

    protected override void SetTotalBetLabel(double betamt)
    {
        // -1 blanks the label; whole amounts such as 25 print without decimals, and any other
        // amount uses the specifier format.
        uiView.SetElementText(GameEnums.DiceTwisterElements.Lbl_BetAmt, (betamt != -1) ? String.Format((betamt % 1 == 0) ? betamt.ToString() : betamt.ToString(specifier)) : "");
    }

    protected override void SetWinningAmount(double winamt) {
        uiView.SetElementText(GameEnums.DiceTwisterElements.Lbl_WinAmt, (winamt != -1) ? String.Format((winamt % 1 == 0) ? winamt.ToString() : winamt.ToString(specifier)) : "");
    }

    protected override void SetRefreshSprite(Sprite sprite)
    {
        uiView.SetElementSprite(GameEnums.DiceTwisterElements.Btn_Refresh, sprite);
    }

    protected override bool IsRefreshButtonEnabled()
    {
        return uiView.IsElementButtonEnabled(GameEnums.DiceTwisterElements.Btn_Refresh);
    }

    protected override bool IsDoubleButtonEnabled()
    {
        return uiView.IsElementButtonEnabled(GameEnums.DiceTwisterElements.Btn_DoubleBet);
    }

    protected override bool IsClearButtonEnabled()
    {
        return uiView.IsElementButtonEnabled(GameEnums.DiceTwisterElements.Btn_ClearBet);
    }
    #endregion

    /// <summary>
    /// Each call finds the object tagged "straightbets", stores it in hilightImg over any inspector
    /// value, and activates it.
    /// </summary>
    void OnMouseOver()
    {
        hilightImg = GameObject.FindWithTag("straightbets");
		hilightImg.SetActive (true);
    }



}
