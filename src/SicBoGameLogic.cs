/*
 * Runs the Sic Bo table scene. Start finds the NetworkManager, subscribes to extension responses
 * and shows the player's name and balance. OnGameMoveResponse then handles each server command by
 * name: MR starts the dice and records the winning regions, and REFRESHCHIPS, PAYOUTDETAILS and
 * BETDETAILS pass figures to the base class. The dictWinnings map is filled by SetResults, painted
 * by ShowResult and emptied by ResetResult. The alert box and the win screen share the bMsgDirty
 * flag so one message does not overwrite another. The remaining overrides map base-class hooks
 * onto named uiView elements.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using Sfs2X.Core;
using Sfs2X.Entities.Data;

public class SicBoGameLogic : SicboBetRegionGameLogic
{
    public Transform[] Dice;

    /// <summary>
    /// Maps each winning bet region to whether the player had a stake on it; the value picks green
    /// or yellow when highlighted. The 11 is only an initial capacity.
    /// </summary>
    private Dictionary<SicBetRegion, bool> dictWinnings = new Dictionary<SicBetRegion, bool>(11);

    public GameObject androidIcon;

    public Text appMessage;

    /// <summary>
    /// InitServer must run before SetPlayerName and SetBalance, because both read networkManager.
    /// Results must exist before any MR response reaches SetResults.
    /// </summary>
    void Start()
    {
        Results = new int[3];

        SetHighlights();

        InitServer();

        Init();

        SetPlayerName(networkManager.userID);
        SetBalance(networkManager.DRealChips, true);
    }

    protected void SetPlayerName(string userid)
    {
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_PlayerName, userid);
    }

    void SetHighlights()
    {
    }

    void InitServer()
    {
        // FindGameObjectWithTag returns null when no object has the tag, so this line throws in a
        // scene without a tagged NetworkManager.
        networkManager = UnityEngine.GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        networkManager.SfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    protected override void OnPostInit()
    {
        base.OnPostInit();
        networkManager.OnPostInitGame();
        HideAlertBox();
        HideWinScreen();
    }

    void OnDestroy()
    {
        // Removes the same handler added in InitServer, so the server stops calling into a
        // destroyed scene object.
        networkManager.SfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    protected override void CheckNetwork()
    {
        // The first test uses Unity's object truthiness, so a destroyed or unset manager skips the
        // check. A lost connection shows a permanent alert and sends the player back to login.
        if (networkManager && !networkManager.SfxServer.IsConnected)
        {
            ShowAlert("Please Wait Network is not Responding", true);
            networkManager.reLoadLoginScreen();
        }
    }

    public void downloadApp()
    {
        UnityEngine.Application.OpenURL("http://downloads.example/unity/sfs/download/casino.apk");
    }

    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        // Responses that arrive while another scene is loaded are ignored.
        if (!UnityEngine.Application.loadedLevelName.Equals("SicBo")) return;

        string cmd = (string)evt.Params["cmd"];
        // Upper-casing makes the command match case-insensitive, so "mr" and "MR" both reach the
        // first case.
        cmd = cmd.ToUpper();

        ISFSObject resObj = (SFSObject)evt.Params["params"];

        switch (cmd)
        {
            // Each case reads its fields inside a try with an empty catch. A missing or mistyped
            // key stops that case at the failing read, and the fields after it are left unset.
            case "MR":
                {
                    try
                    {
                        Comments = resObj.GetUtfString("comment").Trim();
                        // A comment other than "0" shows an error, and the break leaves the switch
                        // before the dice roll. A missing comment key is swallowed, and the round
                        // proceeds.
                        if (!Comments.Equals("0"))
                        {
                            ShowAlert("Internal server problem occured please try again", false);
                            break;
                        }
                    }
                    catch (System.Exception) { }

                    // The dice start rolling before the results are set, which works because each
                    // die waits two seconds before reading its Result.
                    StartPlayingGame();

                    try
                    {
                        int result1 = resObj.GetInt("result1");
                        int result2 = resObj.GetInt("result2");
                        int result3 = resObj.GetInt("result3");
                        int smallbigpos = resObj.GetInt("smallbigpos");
                        int pairwinpositions = resObj.GetInt("pairwinpositions");
                        int tripletpositions = resObj.GetInt("tripletpositions");
                        int totalwinpositions = resObj.GetInt("totalwinpositions");
                        int[] paircombinationwinpositions = resObj.GetIntArray("paircombinationwinpositions");
                        int[] winon_onedice = resObj.GetIntArray("winon_onedice");
                        int winon_smallbig = resObj.GetInt("winon_smallbig");
                        int winon_twodice = resObj.GetInt("winon_twodice");
                        int winon_tripledice = resObj.GetInt("winon_tripledice");
                        int winon_anytripledice = resObj.GetInt("winon_anytripledice");
                        int winon_total = resObj.GetInt("winon_total");
                        int[] winon_twodice_comb = resObj.GetIntArray("winon_twodice_comb");

                        SetResults(result1, result2, result3, winon_onedice, smallbigpos, winon_smallbig, pairwinpositions
                            , winon_twodice, tripletpositions, winon_tripledice, winon_anytripledice, totalwinpositions
                            , winon_total, paircombinationwinpositions, winon_twodice_comb);
                    }
                    catch (System.Exception) { }

                    try
                    {
                        string handid = resObj.GetUtfString("handid");
                        double realChips = resObj.GetDouble("realchips");
                        WinningAmount = resObj.GetDouble("winamount");
                        HandId = handid;
                    }
                    catch (System.Exception)
                    {

                    }
                    break;
                }
            case "REFRESHCHIPS":
                {
                    try
                    {
                        double realChips = resObj.GetDouble("realchips");
                        double refreshAmount = resObj.GetDouble("refreshAmount");

                        // Rounded to two places before use, e.g. 10.456 becomes 10.46.
                        realChips = Math.Round(realChips, 2);
                        refreshAmount = Math.Round(refreshAmount, 2);

                        OnReceivedRefreshChips(realChips, refreshAmount);
                    }
                    catch (System.Exception)
                    {
                    }

                    break;
                }
            case "PAYOUTDETAILS":
                {
                    try
                    {
                        double OneDiceSingleMatchPayout = resObj.GetDouble("onedice1match");
                        double OneDiceDoubleMatchPayout = resObj.GetDouble("onedice2match");
                        double OneDiceTripleMatchPayout = resObj.GetDouble("onedice3match");
                        double DoublePayout = resObj.GetDouble("double");
                        double AnyDoublePayout = resObj.GetDouble("anydouble");
                        double TriplePayout = resObj.GetDouble("triple");
                        double AnyTriplePayout = resObj.GetDouble("anytriple");
                        double[] SmallBigPayout = new double[2];
                        SmallBigPayout[0] = resObj.GetDouble("small");
                        SmallBigPayout[1] = resObj.GetDouble("big");
                        double[] TotalPayout = resObj.GetDoubleArray("total");

                        // Payout categories by index: 0 one die, 1 double, 2 any double, 3 triple,
                        // 4 any triple, 5 small and big, 6 totals.
                        SetPayoutDetails(0, OneDiceSingleMatchPayout);
                        SetPayoutDetails(1, DoublePayout);
                        SetPayoutDetails(2, AnyDoublePayout);
                        SetPayoutDetails(3, TriplePayout);
                        SetPayoutDetails(4, AnyTriplePayout);
                        SetPayoutDetails(5, SmallBigPayout);
                        SetPayoutDetails(6, TotalPayout);

                        // The rules screen gets one flat list: seven single payouts, then the
                        // small payout, then one entry per total. With 14 totals that is 22
                        // values.
                        List<double> winningpercentages = new List<double>();
                        winningpercentages.Add(OneDiceSingleMatchPayout);
                        winningpercentages.Add(OneDiceDoubleMatchPayout);
                        winningpercentages.Add(OneDiceTripleMatchPayout);
                        winningpercentages.Add(DoublePayout);
                        winningpercentages.Add(AnyDoublePayout);
                        winningpercentages.Add(TriplePayout);
                        winningpercentages.Add(AnyTriplePayout);
                        winningpercentages.Add(SmallBigPayout[0]);

                        foreach (double d in TotalPayout)
                            winningpercentages.Add(d);

                        GameRules.UpdatePayoutDetails(winningpercentages);
                    }
                    catch (System.Exception)
                    {
                    }
                    break;
                }
            case "BETDETAILS":
                {
                    try
                    {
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
                        // The total-bet limits are fixed here rather than read from the response:
                        // 14 entries, minimum 1 each, maxima rising to 150 in the middle and
                        // falling back to 15.
                        double[] mintotalbet = new double[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
                        double[] maxtotalbet = new double[] { 15, 30, 50, 75, 110, 130, 150, 150, 130, 110, 75, 50, 30, 15 };

                        SetBetDetails(0, minsinglebet, maxsinglebet);
                        SetBetDetails(1, mindoublebet, maxdoublebet);
                        SetBetDetails(2, minpaircombinationbet, maxpaircombinationbet);
                        SetBetDetails(3, mintriplebet, maxtriplebet);
                        SetBetDetails(4, minanytriplebet, maxanytriplebet);
                        SetBetDetails(5, minsmallbigbet, maxsmallbigbet);
                        SetBetDetails(6, mintotalbet, maxtotalbet);
                    }
                    catch (System.Exception) { }
                }
                break;
        }

    }

    /// <summary>
    /// -1 marks a die with no result yet; clearing the highlights also empties dictWinnings for the
    /// next round.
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

    void ResetHighlights()
    {
        foreach (SicBetRegion bet in dictWinnings.Keys)
        {
            // The region is cast to Component to reach its GameObject, so each SicBetRegion key
            // must be a Unity component.
            UnityEngine.Component regioncontrol = (UnityEngine.Component)bet;

            Image img = regioncontrol.gameObject.GetComponent<Image>();
            img.color = UnityEngine.Color.white;

            Button btn = regioncontrol.gameObject.GetComponent<Button>();
            ColorBlock colors = btn.colors;
            colors.normalColor = new UnityEngine.Color(255, 255, 255, 0);
            btn.colors = colors;
        }

        dictWinnings.Clear();
    }

    void HighlightBetRegion(SicBetRegion bet, bool won)
    {
        Image img = bet.gameObject.GetComponent<Image>();
        // Green when the player had a stake on the winning region, yellow when it won without a
        // stake.
        img.color = (won ? UnityEngine.Color.green : UnityEngine.Color.yellow);

        Button btn = bet.gameObject.GetComponent<Button>();
        ColorBlock colors = btn.colors;
        colors.normalColor = UnityEngine.Color.white;
        btn.colors = colors;
    }

    void HighlightResults()
    {
        foreach (KeyValuePair<SicBetRegion, bool> winner in dictWinnings)
        {
            HighlightBetRegion(winner.Key, winner.Value);
        }
    }

    protected override void ShowResult()
    {
        // Shows the dice sum, e.g. 2, 5 and 6 give "13".
        SetTotalScore(Results.Sum().ToString());
        HighlightResults();
    }

    /// <summary>
    /// Fills Results, hands each face to its die and records every winning region in dictWinnings.
    /// Positions use two sentinels: the double and triple positions count only when above 0, while
    /// small/big, totals and pair combinations are skipped at -1.
    /// </summary>
    void SetResults(int result1, int result2, int result3, int[] winon_onedice, int possmallbig, int winon_smallbig
        , int posdouble, int winon_double, int postriple, int winon_triple, int winon_anytriple, int postotal, int winon_total
        , int[] pospaircombinations, int[] winon_paircombinations)
    {
        try
        {
            SicBetRegion bet = null;

            Results[0] = result1;
            Results[1] = result2;
            Results[2] = result3;

            for (int i = 0; i < Results.Length; i++)
            {
                Dice[i].GetComponent<SicboDiceRollScript>().Result = Results[i];
                bet = GetBetRegion(0, Results[i]);
                // Two dice showing the same face map to one region, so the check stops a duplicate
                // key: 3, 3, 5 adds two one-die regions, not three.
                if (!dictWinnings.ContainsKey(bet))
                {
                    dictWinnings.Add(bet, bet.BetInfo.totalBetPlaced > 0);
                }
            }

            if (posdouble > 0)
            {
                bet = GetBetRegion(1, posdouble);
                // These adds do not check for an existing key. A region already present makes Add
                // throw, and the catch below logs it, leaving the later categories unrecorded.
                dictWinnings.Add(bet, bet.BetInfo.totalBetPlaced > 0);
            }

            if (pospaircombinations != null)
            {
                for (int i = 0; i < pospaircombinations.Length; i++)
                {
                    if (pospaircombinations[i] != -1)
                    {
                        bet = GetBetRegion(2, pospaircombinations[i]);
                        dictWinnings.Add(bet, bet.BetInfo.totalBetPlaced > 0);
                    }
                }
            }

            // A triple also wins the any-triple region, category 4 at position 0.
            if (postriple > 0)
            {
                bet = GetBetRegion(3, postriple);
                dictWinnings.Add(bet, bet.BetInfo.totalBetPlaced > 0);

                bet = GetBetRegion(4, 0);
                dictWinnings.Add(bet, bet.BetInfo.totalBetPlaced > 0);
            }

            if (possmallbig != -1)
            {
                bet = GetBetRegion(5, possmallbig);
                dictWinnings.Add(bet, bet.BetInfo.totalBetPlaced > 0);
            }

            if (postotal != -1)
            {
                bet = GetBetRegion(6, postotal);
                dictWinnings.Add(bet, bet.BetInfo.totalBetPlaced > 0);
            }
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError(e);
        }
    }

    public override void OnButtonClicked(string strElement)
    {
        // Parsing ignores case; a name that is not a SicBoElements member throws, and members
        // without a case below do nothing.
        GameEnums.SicBoElements element = (GameEnums.SicBoElements)Enum.Parse(typeof(GameEnums.SicBoElements), strElement, true);

        switch (element)
        {
            case GameEnums.SicBoElements.Btn_LeaveRoom:
                LeaveRoom();
                break;
            case GameEnums.SicBoElements.Btn_Refresh:
                RefreshButtonClicked();
                break;
            case GameEnums.SicBoElements.Btn_PlayGame:
                PlayGame();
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
    /// Counts history rows; it is incremented before use, so rows are numbered from 1.
    /// </summary>
    int hist_Count;
    protected override void UpdateHistory()
    {
        List<string> listEntries = new List<string>(5);

        // Every row after the first prefixes each field with a newline, so the first call gives
        // "1" and the second "\n2".
        if (hist_Count > 0)
        {
            listEntries.Add("\n" + (++hist_Count));
            listEntries.Add("\n" + HandId);
            listEntries.Add("\n" + String.Format("{0}     {1}     {2}", Results[0], Results[1], Results[2]));
            listEntries.Add("\n" + totalBetPlaced);
            listEntries.Add("\n" + WinningAmount);
        }
        else
        {
            listEntries.Add((++hist_Count).ToString());
            listEntries.Add(HandId);
            listEntries.Add(String.Format("{0}     {1}     {2}", Results[0], Results[1], Results[2]));
            listEntries.Add(totalBetPlaced.ToString());
            listEntries.Add(WinningAmount.ToString());
        }

        History.UpdateHistory(listEntries);
    }

    /// <summary>
    /// While bMsgDirty is set, further non-permanent alerts are dropped. A permanent alert always
    /// shows and is never auto-hidden.
    /// </summary>
    protected override void ShowAlert(string msg, bool permanent = false)
    {
        if (!bMsgDirty || permanent)
        {
            bMsgDirty = true;

            uiView.SetElementActive(GameEnums.SicBoElements.AlertBox, true);
            uiView.SetElementText(GameEnums.SicBoElements.Lbl_AlertMsg, msg);

            if (!permanent)
            {
                // Started by name so that ShowWinningScreen can cancel it with
                // StopCoroutine("HideAlert").
                StartCoroutine("HideAlert");
            }
        }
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
        bMsgDirty = false;
    }

    /// <summary>
    /// The win screen takes over from any alert: the pending auto-hide is stopped, and the flag
    /// stays set until HideWinningScreen ends.
    /// </summary>
    protected override void ShowWinningScreen(string msg)
    {
        if (bMsgDirty)
        {
            StopCoroutine("HideAlert");
            HideAlertBox();
        }
        bMsgDirty = true;

        uiView.SetElementActive(GameEnums.SicBoElements.WinScreen, true);
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_WinMsg, msg);

        StartCoroutine(HideWinningScreen());
    }

    IEnumerator HideWinningScreen()
    {
        yield return new WaitForSeconds(1.5f);
                
        HideWinScreen();

        // The round ends only here, 1.5 seconds after the win message, when the game is marked
        // idle and the buttons come back.
        IsGameInProgress = false;

        EnableButtons();

        // bMsgDirty stays set for another 0.1 seconds, so non-permanent alerts raised in that
        // window are dropped.
        yield return new WaitForSeconds(0.1f);

        bMsgDirty = false;
    }

    void HideWinScreen()
    {
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_WinMsg, "");
        uiView.SetElementActive(GameEnums.SicBoElements.WinScreen, false);
    }

    protected override void EnableLeaveTableButton(bool enabled)
    {
        uiView.SetElementButtonEnabled(GameEnums.SicBoElements.Btn_LeaveRoom, enabled);
    }

    protected override void EnablePlayButton(bool enabled)
    {
        uiView.SetElementActive(GameEnums.SicBoElements.Btn_PlayGame, enabled);
    }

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
        // -1 clears the label; a whole amount prints as is, e.g. 25 gives "25", and a fractional
        // one uses the base class's format specifier.
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_BetAmt, (betamt != -1) ? string.Format((betamt % 1 == 0 ? betamt.ToString() : betamt.ToString(SicboBetRegionGameLogic.specifier))) : "");
    }

    protected override void SetWinningAmount(double winamt)
    {
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_WinAmt, (winamt != -1) ? string.Format((winamt % 1 == 0 ? winamt.ToString() : winamt.ToString(SicboBetRegionGameLogic.specifier))) : "");
    }

    protected override void SetTotalScore(string totalscore)
    {
        uiView.SetElementText(GameEnums.SicBoElements.Lbl_Score, totalscore);
    }

    protected override void SetRefreshSprite(UnityEngine.Sprite sprite)
    {
        uiView.SetElementSprite(GameEnums.SicBoElements.Btn_Refresh, sprite);
    }

    /// <summary>
    /// These queries read the live button state from uiView rather than a stored flag.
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
