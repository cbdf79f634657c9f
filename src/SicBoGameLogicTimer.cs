/*
 * Runs the client side of a timed Sic Bo table on top of SicBoBetRegionGameLogicTimer. Start binds
 * to the tagged NetworkManager, subscribes to SmartFoxServer extension responses and copies its
 * timing, name and balance. OnGameMoveResponse handles four commands. "MR" starts the dice, stores
 * the three results and records each winning bet region in dictWinnings. "PAYOUTDETAILS" and
 * "BETDETAILS" fill per-category tables. ShowResult, ResetResult and UpdateHistory, plus the
 * Enable, Set and Is overrides, push that state to SicboUiView elements by enum name. Alerts and
 * the win screen share the bMsgDirty flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;



public class SicBoGameLogicTimer : SicBoBetRegionGameLogicTimer
{
    /// <summary>
    /// Each die transform carries a SicboDiceRollScript; SetResults writes Dice[i] for every index
    /// of the three-element Results array.
    /// </summary>
    public Transform[] Dice;
    public GameObject androidIcon;
    public Text appMessage;
    /// <summary>
    /// Maps each winning bet region to whether the player had a bet on it (totalBetPlaced &gt; 0).
    /// SetResults fills it, HighlightResults reads it and ResetHighlights clears it.
    /// </summary>
    private Dictionary<SicBetRegion, bool> dictWinnings = new Dictionary<SicBetRegion, bool>(11);
    /// <summary>
    /// Number of history rows sent so far; the first row is formatted without leading newlines.
    /// </summary>
    private int hist_Count = 0;

    private void Start()
    {
        // Results must exist before an "MR" response or ResetResult writes into it.
        Results = new int[3];
        SetHighlights();

        // InitServer assigns networkManager, which SetPlayerName and SetBalance below read.
        InitServer();

        Init();

        SetPlayerName(networkManager.userID);
        SetBalance(networkManager.DRealChips, true);
    }

    protected void SetPlayerName(string userid)
    {
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_PlayerName, userid);
    }

    #region Internal

    private void SetHighlights()
    {

    }

    /// <summary>
    /// Undoes HighlightBetRegion on every recorded region, then empties the map so the next round
    /// starts with no winners.
    /// </summary>
    private void ResetHighlights()
    {
        foreach (var bet in dictWinnings.Keys)
        {
            var btn = bet.GetComponent<Button>();
            var btnimg = btn.GetComponent<Image>();
            btnimg.color = Color.white;

            var cb = btn.colors;
            cb.normalColor = new Color(255, 255, 255, 0);
            btn.colors = cb;
        }

        dictWinnings.Clear();
    }

    protected void InitServer()
    {
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        // OnDestroy removes this same handler, so the subscription lasts only while this object
        // exists.
        networkManager.SfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

        SetGameTime();
    }

    public void SetGameTime()
    {
        timervalue = networkManager.getTimeValue;
        gametime = networkManager.GameTime;
        effectstime = networkManager.EffectsTime;
        // Runs after the new GameTime is in place, because the timer derives its colour-zone
        // boundaries from it.
        timer.SetZoneTime();
    }

    public void downloadApp()
    {
        Application.OpenURL("http://download.example/unity/sfs/download/casino.apk");
    }

    protected override void OnPostInit()
    {
        base.OnPostInit();
        networkManager.OnPostInitGame();
        HideAlertBox();
        HideWinScreen();
    }

    private void OnDestroy()
    {
        networkManager.SfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    /// <summary>
    /// Shows the network alert, which hides itself after 2 s, whenever a present network manager
    /// reports the server disconnected.
    /// </summary>
    protected override void CheckNetwork()
    {
        if (networkManager && !networkManager.SfxServer.IsConnected)
        {
            ShowAlertNw("Please Wait Network is not Responding", 2);
        }
    }

    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        // Responses arriving while a scene other than "SicBoTimer" is loaded are ignored.
        if (!Application.loadedLevelName.Equals("SicBoTimer"))
        {
            return;
        }

        string cmd = (string)evt.Params["cmd"];
        // Upper-casing makes command matching case-insensitive; unknown commands match no case and
        // do nothing.
        cmd = cmd.ToUpper();

        ISFSObject resObj = (SFSObject)evt.Params["params"];

        switch (cmd)
        {
            case "MR":
                {
                    // A comment other than "0" shows an alert and ends handling before the dice
                    // roll. If reading the comment throws, the exception is swallowed and the
                    // round goes on.
                    try
                    {
                        Comments = resObj.GetUtfString("comment").Trim();
                        if (!Comments.Equals("0"))
                        {
							ShowAlert("Internal server problem occured please try again", false);
							return;
                        }
                    }
                    catch (Exception)
                    {

                    }
                    // Dice start rolling before the results are parsed; SetResults then gives each
                    // die its final value.
                    StartPlayingGame();

                    // If any read below throws, SetResults is skipped entirely for this round and
                    // no winning regions are recorded.
                    try
                    {
                        int result1 = resObj.GetInt("result1");
                        int result2 = resObj.GetInt("result2");
                        int result3 = resObj.GetInt("result3");
                        int possmallbig = resObj.GetInt("smallbigpos");
                        int posanyonepair = resObj.GetInt("pairwinpositions");
                        int postriple = resObj.GetInt("tripletpositions");
                        int postotal = resObj.GetInt("totalwinpositions");
                        int[] paircombinations = resObj.GetIntArray("paircombinationwinpositions");

                        int[] winonone = resObj.GetIntArray("winon_onedice");
                        int winonsmallbig = resObj.GetInt("winon_smallbig");
                        int winondouble = resObj.GetInt("winon_twodice");
                        int winontriple = resObj.GetInt("winon_tripledice");
                        int winontripleany = resObj.GetInt("winon_anytripledice");
                        int winontotal = resObj.GetInt("winon_total");
                        int[] winontwodice = resObj.GetIntArray("winon_twodice_comb");
                        try
                        {
                            SetResults(result1, result2, result3, winonone, possmallbig, winonsmallbig, posanyonepair, winondouble, postriple, winontriple, winontripleany, postotal, winontotal, paircombinations, winontwodice);
                        }
                        catch (Exception)
                        {

                        }
                    }
                    catch (Exception)
                    {

                    }
                    // On a read failure HandId and WinningAmount keep their previous values.
                    try
                    {
                        var _handId = resObj.GetUtfString("handid");
                        var _realChips = resObj.GetDouble("realchips");
                        WinningAmount = resObj.GetDouble("winamount");
                        HandId = _handId;
                    }
                    catch (Exception) { }

                    if (IsTimerGame)
                    {
                        SetCorrectTimer(GameTime);
                    }

                }
                break;
            // Both amounts are rounded to two decimals before use, for example 100.456 becomes
            // 100.46.
            case "REFRESHCHIPS":
                {
                    try
                    {
                        double realchips = resObj.GetDouble("realchips");
                        double refreshamt = resObj.GetDouble("refreshAmount");
                        realchips = Math.Round(realchips, 2);
                        refreshamt = Math.Round(refreshamt, 2);

                        OnReceivedRefreshChips(realchips, refreshamt);
                    }
                    catch (Exception)
                    {

                    }
                }
                break;
            // Category indices 0 to 6 are single die, double, any double, triple, any triple,
            // small/big and total. Only the one-match single-die payout goes to category 0.
            case "PAYOUTDETAILS":
                {
                    try
                    {
                        double onedice1match = resObj.GetDouble("onedice1match");
                        double onedice2match = resObj.GetDouble("onedice2match");
                        double onedice3match = resObj.GetDouble("onedice3match");
                        double doubleall = resObj.GetDouble("double");
                        double anydouble = resObj.GetDouble("anydouble");
                        double triple = resObj.GetDouble("triple");
                        double anytriple = resObj.GetDouble("anytriple");
                        double[] smallbig = new double[2];
                        smallbig[0] = resObj.GetDouble("small");
                        smallbig[1] = resObj.GetDouble("big");
                        double[] total = resObj.GetDoubleArray("total");


                        SetPayoutDetails(0, onedice1match);
                        SetPayoutDetails(1, doubleall);
                        SetPayoutDetails(2, anydouble);
                        SetPayoutDetails(3, triple);
                        SetPayoutDetails(4, anytriple);
                        SetPayoutDetails(5, smallbig);
                        SetPayoutDetails(6, total);

                        // A flat ordered list for the rules screen: the 1/2/3-match single-die
                        // payouts, double, any double, triple, any triple, small, then every entry
                        // of total. The big payout is not included.
                        List<double> payoutDetails = new List<double>();
                        payoutDetails.Add(onedice1match);
                        payoutDetails.Add(onedice2match);
                        payoutDetails.Add(onedice3match);
                        payoutDetails.Add(doubleall);
                        payoutDetails.Add(anydouble);
                        payoutDetails.Add(triple);
                        payoutDetails.Add(anytriple);
                        payoutDetails.Add(smallbig[0]);
                        foreach (var totalBet in total)
                        {
                            payoutDetails.Add(totalBet);
                        }

                        GameRules.UpdatePayoutDetails(payoutDetails);
                    }
                    catch (Exception e)
                    {

                    }
                }
                break;
            case "BETDETAILS":
                {
                    try
                    {
                        // The overall min and max come from the server; the per-category limits
                        // below use the same 0 to 6 indices as the payouts.
                        MinBetLimit = resObj.GetDouble("minbet");
                        MaxBetLimit = resObj.GetDouble("maxbet");
                        double minsinglebet = resObj.GetDouble("minsinglebet");
                        double maxsinglebet = resObj.GetDouble("maxsinglebet");
                        double mindoublebet = resObj.GetDouble("mindoublebet");
                        double maxdoublebet = resObj.GetDouble("maxdoublebet");
                        double minpaircombinationbet = resObj.GetDouble("minpaircombinationbet");
                        double maxpaircombinationbet = resObj.GetDouble("maxpaircombinationbet");
                        double mintriplebet = resObj.GetDouble("mintriplebet");
                        double maxtriplebet = resObj.GetDouble("maxtriplebet");
                        double minanytriplebet = resObj.GetDouble("minanytriplebet");
                        double maxanytriplebet = resObj.GetDouble("maxanytriplebet");
                        double minsmallbigbet = resObj.GetDouble("minsmallbigbet");
                        double maxsmallbigbet = resObj.GetDouble("maxsmallbigbet");

                        // Total-bet limits are fixed here rather than read from the server: 14
                        // entries, minimum 1 each, maximums symmetric from 15 at both ends up to
                        // 150 in the middle.
                        double[] mintotalbet = new double[]{1,1,1,1,1,1,1,1,1,1,1,1,1,1};
                        double[] maxtotalbet = new double[] {15,30,50,75,110,130,150,150,130,110,75,50,30,15};

                        SetBetDetails(0, minsinglebet, maxsinglebet);
                        SetBetDetails(1, mindoublebet, maxdoublebet);
                        SetBetDetails(2, minpaircombinationbet, maxpaircombinationbet);
                        SetBetDetails(3, mintriplebet, maxtriplebet);
                        SetBetDetails(4, minanytriplebet, maxanytriplebet);
                        SetBetDetails(5, minsmallbigbet, maxsmallbigbet);
                        SetBetDetails(6, mintotalbet, maxtotalbet);
                    }
                    catch (Exception e)
                    {

                    }
                }
                break;
        }
    }
    #endregion

    #region SicBoGameState implentations

    /// <summary>
    /// -1 marks a die with no result yet; the score label and region highlights are cleared as
    /// well.
    /// </summary>
    protected override void ResetResult()
    {
        for (int i = 0; i < Results.Length; i++)
        {
            Results[i] = -1;
        }
        SetTotalScore("");

        ResetHighlights();
    }



    /// <summary>
    /// Green marks a winning region the player bet on, yellow one without a bet. The button's
    /// normal tint is set to white so the image colour shows unaltered.
    /// </summary>
    private void HighlightBetRegion(SicBetRegion bet, bool won)
    {
        var btnimg = bet.GetComponent<Image>();
        btnimg.color = won ? Color.green : Color.yellow;
        var btn = bet.GetComponent<Button>();

        var cb = btn.colors;
        cb.normalColor = Color.white;
        btn.colors = cb;
    }

    private void HighlightResults()
    {
        foreach (var winbet in dictWinnings)
        {
            HighlightBetRegion(winbet.Key, winbet.Value);
        }
    }

    protected override void ShowResult()
    {
        // The score is the sum of the three dice, for example 2, 5 and 6 give "13".
        SetTotalScore(Results.Sum().ToString());

        HighlightResults();
    }
    #endregion

    #region Game Action

    /// <summary>
    /// Each winning position is turned into a bet region through GetBetRegion(category, position)
    /// and added to dictWinnings. Doubles and triples, pair combinations at -1, and small/big and
    /// total at -1 are skipped or treated as no win.
    /// </summary>
    private void SetResults(int result1, int result2, int result3, int[] winon_onedice, int possmallbig, int winon_smallbig, int posdouble, int winon_double, int postriple, int winon_triple, int winon_anytriple, int postotal, int winon_total, int[] pospaircombinations, int[] winon_paircombinations)
    {
        // 1
        try
        {
            SicBetRegion region = null;
            Results[0] = result1;
            Results[1] = result2;
            Results[2] = result3;

            for (int i = 0; i < Results.Length; i++)
            {
                Dice[i].GetComponent<SicboDiceRollScript>().Result = Results[i];
                region = GetBetRegion(0, Results[i]);//received values starts from index 1

                // The check keeps repeated dice from adding the same region twice: for dice 3, 3,
                // 5 only the regions for 3 and 5 are added.
                if (!dictWinnings.ContainsKey(region))
                {
                    dictWinnings.Add(region, region.BetInfo.totalBetPlaced > 0);
                }
            }

            //2
            if (posdouble > 0)
            {
                region = GetBetRegion(1, posdouble);
                // Add throws if the region is already a key; the catch below then logs, and no
                // later regions are recorded.
                dictWinnings.Add(region, region.BetInfo.totalBetPlaced > 0);
            }

            //paircombinations
            for (int i = 0; i < pospaircombinations.Length; i++)
            {
                if (pospaircombinations[i] == -1)
                    continue;

                region = GetBetRegion(2, pospaircombinations[i]);
                dictWinnings.Add(region, region.BetInfo.totalBetPlaced > 0);
            }

            //4
            if (postriple > 0)
            {
                // A specific triple also wins the any-triple region, which is category 4 at
                // position 0.
                region = GetBetRegion(3, postriple);
                dictWinnings.Add(region, region.BetInfo.totalBetPlaced > 0);

                //alltriple
                region = GetBetRegion(4, 0);
                dictWinnings.Add(region, region.BetInfo.totalBetPlaced > 0);
            }

            // 5
            if (possmallbig != -1)
            {
                region = GetBetRegion(5, possmallbig);
                dictWinnings.Add(region, region.BetInfo.totalBetPlaced > 0);
            }
            if (postotal != -1)
            {
                region = GetBetRegion(6, postotal);
                dictWinnings.Add(region, region.BetInfo.totalBetPlaced > 0);
            }
        }
        catch (Exception e)
        {
            // An exception here leaves the entries added so far in dictWinnings.
            Debug.LogError("SetResults() - " + e);
        }
    }
    #endregion

    #region  Button Handlers

    public override void OnButtonClicked(string strElement)
    {
        // The element name is parsed case-insensitively. A name that is no SicBoElements member
        // makes Enum.Parse throw, and members not listed below return without action.
        var btn = (GameEnums.SicBoElements)Enum.Parse(typeof(GameEnums.SicBoElements), strElement, true);
        switch (btn)
        {
            default:
                return;
            case GameEnums.SicBoElements.Btn_LeaveRoom:
                LeaveRoom();
                break;
            case GameEnums.SicBoElements.Btn_Refresh:
                RefreshButtonClicked();
                break;
            case GameEnums.SicBoElements.Btn_Rebet:
                Rebet();
                break;
            case GameEnums.SicBoElements.Btn_ClearBet:
                ClearBet();
                break;
            case GameEnums.SicBoElements.Btn_DoubleBet:
                DoubleBet();
                break;
            case GameEnums.SicBoElements.Btn_Undo:
                UndoBet();
                break;
            case GameEnums.SicBoElements.Btn_Redo:
                RedoBet();
                break;
            case GameEnums.SicBoElements.Btn_History:
                ShowHistory();
                break;
            case GameEnums.SicBoElements.Btn_GameRules:
                ShowGameRules();
                break;
        }
    }


    protected void StartPlayingGame()
    {
        // The spin sound starts together with every die's roll animation.
        PlayAudio(SpinSound, true);
        for (int i = 0; i < Dice.Length; i++)
        {
            Dice[i].GetComponent<SicboDiceRollScript>().StartRolling();
        }
    }

    protected override void SetBalanceText(string text)
    {
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_Balance, text);
    }

    /// <summary>
    /// Builds five columns: row number starting at 1, hand id, the three dice separated by five
    /// spaces, total bet and winnings. After the first row each value starts with a newline.
    /// </summary>
    protected override void UpdateHistory()
    {
        var histvalues = new List<string>(5);
        if (hist_Count > 0)
        {
            histvalues.Add("\n" + ++hist_Count);
            histvalues.Add("\n" + HandId);
            histvalues.Add("\n" + string.Format("{0}     {1}     {2}", Results[0], Results[1], Results[2]));
            histvalues.Add("\n" + totalBetPlaced.ToString());
            histvalues.Add("\n" + WinningAmount.ToString());
        }
        else
        {
            histvalues.Add((++hist_Count).ToString());
            histvalues.Add(HandId);
            histvalues.Add(string.Format("{0}     {1}     {2}", Results[0], Results[1], Results[2]));
            histvalues.Add(totalBetPlaced.ToString());
            histvalues.Add(WinningAmount.ToString());
        }

        History.UpdateHistory(histvalues);
    }

    protected override void ShowAlert(string msg, bool permanent = false)
    {
        // While bMsgDirty is set, further non-permanent alerts are dropped; a permanent alert
        // always shows and never hides itself.
        if (!bMsgDirty || permanent)
        {
            bMsgDirty = true;
            uiView.SetElementActive(GameEnums.SicBoElements.AlertBox, true);
            uiView.SetElementText(GameEnums.SicBoElements.Lbl_AlertMsg, msg);

            if (!permanent)
            {
                // The coroutine is started by name so ShowWinningScreen can stop it with
                // StopCoroutine("HideAlert").
                StartCoroutine("HideAlert");
            }
        }
    }
	/// <summary>
	/// Element lookup is by enum member name, so these DiceTwisterElements members address whatever
	/// elements are registered under the same names. Only type 2 hides itself, after 2 s, and
	/// bMsgDirty is left unchanged.
	/// </summary>
	private void ShowAlertNw(string msg, int type)
	{
		uiView.SetElementActive (GameEnums.DiceTwisterElements.AlertBox, true);
		uiView.SetElementText (GameEnums.DiceTwisterElements.Lbl_AlertMsg, msg);
		if (type == 2)
		{
			StartCoroutine(hideNetworkAlert());
		}
	}
	IEnumerator hideNetworkAlert()
	{
		yield return new WaitForSeconds (2f);
		HideAlertBox ();
	}
    IEnumerator HideAlert()
    {

        yield return new WaitForSeconds(1.5f);

        HideAlertBox();
    }

    protected override void HideAlertBox()
    {
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_AlertMsg, "");
        uiView.SetElementActive(GameEnums.SicBoElements.AlertBox, false);
        // Clearing the flag lets the next non-permanent alert through.
        bMsgDirty = false;
    }

    protected override void ShowWinningScreen(string msg)
    {

        // A pending alert and its hide timer are cancelled so they cannot close over the win
        // message.
        if (bMsgDirty)
        {
            StopCoroutine("HideAlert");
            HideAlertBox();
        }

        // Holding the flag keeps non-permanent alerts from showing over the win screen.
        bMsgDirty = true;

        uiView.SetElementActive(GameEnums.SicBoElements.WinScreen, true);
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_WinMsg, msg);

        StartCoroutine(HideWinningScreen());
    }

    IEnumerator HideWinningScreen()
    {
        yield return new WaitForSeconds(1.5f);

        HideWinScreen();

        // After 1.5 s the round ends and buttons come back; bMsgDirty stays set for another 0.1 s,
        // briefly blocking alerts.
        IsGameInProgress = false;

        EnableButtons();

        yield return new WaitForSeconds(0.1f);
        bMsgDirty = false;

    }


    private void HideWinScreen()
    {
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_WinMsg, "");
        uiView.SetElementActive(GameEnums.SicBoElements.WinScreen, false);
    }

    protected override void EnableLeaveTableButton(bool enabled)
    {
        uiView.SetElementButtonEnabled(GameEnums.SicBoElements.Btn_LeaveRoom, enabled);
    }

    /// <summary>
    /// Rebet, Clear, Double, Undo, Redo and Refresh are shown or hidden; Leave, Game Rules and
    /// History stay visible and only toggle whether they can be clicked.
    /// </summary>
    protected override void EnableRebetButton(bool enabled)
    {
        uiView.SetElementActive(GameEnums.SicBoElements.Btn_Rebet, enabled);
    }

    protected override void EnableClearButton(bool enabled)
    {
        uiView.SetElementActive(GameEnums.SicBoElements.Btn_ClearBet, enabled);
    }

    protected override void EnableDoubleButton(bool enabled)
    {
        uiView.SetElementActive(GameEnums.SicBoElements.Btn_DoubleBet, enabled);
    }

    protected override void EnableUndoButton(bool enabled)
    {
        uiView.SetElementActive(GameEnums.SicBoElements.Btn_Undo, enabled);
    }

    protected override void EnableRedoButton(bool enabled)
    {
        uiView.SetElementActive(GameEnums.SicBoElements.Btn_Redo, enabled);
    }

    protected override void EnableRefreshButton(bool enabled)
    {
        uiView.SetElementActive(GameEnums.SicBoElements.Btn_Refresh, enabled);
    }

    protected override void EnableGameRulesButton(bool enabled)
    {
        uiView.SetElementButtonEnabled(GameEnums.SicBoElements.Btn_GameRules, enabled);
    }
    
    protected override void EnableHistoryButton(bool enabled)
    {
        uiView.SetElementButtonEnabled(GameEnums.SicBoElements.Btn_History, enabled);
    }
    protected override void SetHandId(string handid)
    {
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_HandId, handid);
    }

    protected override void SetTotalBetLabel(double betamt)
    {
        // -1 blanks the label. A whole amount such as 25.0 prints as "25", and a fractional one
        // uses the shared specifier format.
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_BetAmt, betamt != -1 ? string.Format(betamt % 1 == 0 ? betamt.ToString() : betamt.ToString(SicboBetRegionGameLogic.specifier)) : "");
    }

    protected override void SetWinningAmount(double winamt)
    {
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_WinAmt, winamt != -1 ? string.Format(winamt % 1 == 0 ? winamt.ToString() : winamt.ToString(SicboBetRegionGameLogic.specifier)) : "");
    }

    protected override void SetTotalScore(string totalscore)
    {
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_Score, totalscore);
    }

    protected override void SetRefreshSprite(Sprite sprite)
    {
        uiView.SetElementSprite(GameEnums.SicBoElements.Btn_Refresh, sprite);
    }

    #endregion
    /// <summary>
    /// These checks read the interactable state through the view; an element without a Button
    /// reports false.
    /// </summary>
    protected override bool IsRefreshButtonEnabled()
    {
        return uiView.IsElementButtonEnabled(GameEnums.SicBoElements.Btn_Refresh);
    }

    protected override bool IsDoubleButtonEnabled()
    {
        return uiView.IsElementButtonEnabled(GameEnums.SicBoElements.Btn_DoubleBet);
    }

    protected override bool IsClearButtonEnabled()
    {
        return uiView.IsElementButtonEnabled(GameEnums.SicBoElements.Btn_ClearBet);
    }
}
