/*
 * Runs the betting side of a three-wheel roulette table over SmartFoxServer: choosing a chip,
 * placing, merging, doubling and clearing bets, sending them for a spin, and applying the server's
 * result. Each bet is stored twice at the same index, as an SFSObject in allBets (sent to the
 * server) and as a betInfo holding the chip's transform in allBetsInfo, and every method that
 * edits a bet relies on that pairing. dBalance is the balance shown locally; it is debited as
 * chips go down and replaced by the server balance when the wheel stops. StartWheelRotation sends
 * the "MD" request and locks the buttons; the "MR" reply stores the wheel stops, win and balance;
 * CheckIfWheelHasStop then shows them and unlocks play. A "refreshChips" message sets
 * isRefreshChips, which blocks spin, clear, double and leave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X;
using Sfs2X.Requests;

public class TW_GameLogic : TW_RouletteGameManager
{
    /// <summary>
    /// True while the chips on the table have been charged in this round. A spin sets it false, so
    /// the chips left over from that spin are charged again by the next AddSFSBetObject or
    /// DoubleBet, and ClearAllBetOnTable refunds only when it is true.
    /// </summary>
    bool bIsnewBet=true;
    /// <summary>
    /// Win amount, colour-up flag and colour-up win as strings from the last "MR" reply; winAmt is
    /// parsed and rounded in CheckIfWheelHasStop.
    /// </summary>
    string winAmt = "0";
    string colorup = "false";
    string colorupAmt = "0";

    /// <summary>
    /// Set when the wheel stops; while set, StartWheelRotation charges the same total again before
    /// sending, so pressing spin re-bets the previous layout.
    /// </summary>
    bool bIsRebetNSpinOn;
    bool bIsRebet;
    [HeaderAttribute("Chip, Betinfo Go")]
    public bool isRefreshChips;
    public Transform chipPlacedPrefab;
    public Transform BetinfoparentGo;

    [System.Serializable]
    private class HistoryRulesUI
    {
        public Text commonHisRulesTitleTxt;
        public GameObject commonHisRulesUI_Parent;
        public GameObject HistoryUI_Parent;
        public GameObject ResultUI_Parent;
        public Text RulesPayoutTxt;


    }
    [System.Serializable]
    private class InGameTextUI
    {
        public Text totalBetTxt;
        public Text balanceTxt;
        public Text playerNameIDTxt;
        public Text paidTxt;
        public Text handidTxt;
    }
    [System.Serializable]
    private class InGameButtonUI
    {
        public Button spinButton;
        public Button clearButton;
        public Button doubleButton;
        public Button gameRulesButton;
        public Button historyButton;
        public Button exitButton;
    }
    [System.Serializable]
    private class HistoryInfo
    {
        public string h_BallPos;
        public string h_sWon;
        public string h_sHandID;
        public string R1Pos;
        public string R2Pos;
        public string R3Pos;
        public int count;
        public int flag;

        public Text h_NoLabel;
        public Text h_HandIDLabel;
        public Text h_BallPosLabel;
        public Text h_PlayLabel;
        public Text h_WonLabel;
    }
    [System.Serializable]
    private class ChipButtonUI
    {
        public int[] chipBtnAmount = new int[9];
        public Button[] chipButton = new Button[9];
    }
    /// <summary>
    /// Both are reset at the start of each CheckForOverrideBet call; totalMaxFlag picks which
    /// amount that call debits from the balance.
    /// </summary>
    bool individualMaxFlag, totalMaxFlag;
    /// <summary>
    /// isRefreshTaken tells whether refreshAmt already holds a refresh amount, so later refresh
    /// messages add to it instead of replacing it.
    /// </summary>
    bool isRefreshTaken;
    double refreshAmt;
    /// <summary>
    /// Balance from the "MR" reply, applied only once the wheel stops so the shown balance does not
    /// jump mid-spin.
    /// </summary>
    double arrivedBalance;
    double dBalance;
    /// <summary>
    /// Balance from a "refreshChips" message that arrived during a spin, used in place of
    /// arrivedBalance when the wheel stops.
    /// </summary>
    double tempDBalance;

    AlertManager alertManager;
    [HeaderAttribute("UI References")]
    [SerializeField] HistoryRulesUI historyRulesUI;
    [SerializeField] InGameTextUI inGameTextUI;
    [SerializeField] InGameButtonUI inGameButtonUI;
    [SerializeField] HistoryInfo historyInfo;
    [SerializeField] ChipButtonUI chipButtonUI;
    /// <summary>
    /// The network manager must be found before the listener is attached and the balance read; the
    /// bet lists are created here so the first chip can be added, and the table total limit is
    /// fixed at 750.
    /// </summary>
    protected override void Start()
    {
        Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);

        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();
        maxTotalBetLimit = 750;

        CloseHistoryRuleUIAction();
        alertManager = AlertManager.Instance;
        
        inGameTextUI.playerNameIDTxt.text = networkManager.userID;
        StartCoroutine(GetBalance());
    }

    /// <summary>
    /// val indexes the two nine-entry chip arrays; the chosen chip value becomes betAmt, every chip
    /// is reset to normal size and the chosen one is shown at 1.4 times.
    /// </summary>
    public void UI_ChipButtonAction(int val)
    {
        print("Chip_"+val);
        betAmt = chipButtonUI.chipBtnAmount[val];
        for (int i = 0; i < chipButtonUI.chipButton.Length; i++)
            chipButtonUI.chipButton[i].transform.localScale = new Vector3(1f, 1f, 1f);
        
            chipButtonUI.chipButton[val].transform.localScale = new Vector3(1.4f, 1.4f, 1f);

    }
    
    /// <summary>
    /// Guards run in order: no chip selected, pending refresh, then a silent return when the wheel
    /// is already turning or no bet is on the table. For a rebet with balance 500 and total 120,
    /// the balance drops to 380 before sending; with balance 100 the alert shows and nothing is
    /// sent.
    /// </summary>
    public override void StartWheelRotation()
    {
        if (BetAmt() == 0) {
            
            AlertManager.Instance.ShowAlert(AlertManager.AlertTypeEnum.Normal,Constraints.AlertTitle,Constraints.Please_Select_A_Chip_ALERT);
            return;
        }
        if (isRefreshChips) {
            alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Accept_Refresh_Amount_ALERT);
            return;
        }

        if (bIsWheelRotating || betAmt == 0 || allBetsInfo.Count == 0) return;
		TW_ShowResults.Instance.ClearBet();
        inGameTextUI.paidTxt.text = "0";
        inGameTextUI.handidTxt.text = "0";

		if (bIsRebetNSpinOn) {
			if (dBalance - totalBet >= 0) {
				dBalance -= totalBet;
				inGameTextUI.balanceTxt.text = dBalance.ToString();
			} else {
                
                alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal,Constraints.AlertTitle,Constraints.Not_Enough_Balance_ALERT);//show not enough balance alert				
				return;
			}
		}

		// The bets go out before the rotating flag is set, and prevBetTotal keeps the staked total
		// so the next chip added can re-charge these bets.
		SendBetDetails();
		bIsWheelRotating = true;

		prevBetTotal = totalBet;
        inGameButtonUI.spinButton.enabled = false;
        inGameButtonUI.clearButton.enabled = false;
        inGameButtonUI.doubleButton.enabled = false;
        bIsnewBet = false;
    }
    
    /// <summary>
    /// Clearing waits 0.1 seconds through WaitAndClear and is ignored while the wheel turns.
    /// </summary>
    public void ClearAllBet()
    {		
        if (isRefreshChips) {
            alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Accept_Refresh_Amount_ALERT);
            return;
        }

        if (!bIsWheelRotating)
        {
			StopCoroutine (WaitAndClear ());
			StartCoroutine (WaitAndClear ());
            TW_ShowResults.Instance.ClearBet();
        }
    }
    /// <summary>
    /// Doubles each spot in turn, capped by the spot's own maximum and by the 750 table limit,
    /// charging the balance for each spot as it goes. A balance shortfall or the table limit being
    /// reached stops the loop, leaving the spots before it already doubled.
    /// </summary>
    public void DoubleBet()
    {
        if (isRefreshChips) {
            alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Accept_Refresh_Amount_ALERT);
            return;
        }

        // Both the double and the charge below need the balance to cover the current total; after
        // a spin (bIsnewBet false) the old total is charged once more and the round is marked as
        // new.
        if(!bIsWheelRotating&&(dBalance-totalBet >= 0)){
            
            if (dBalance - totalBet > 0  && bIsnewBet == false)
            {

                dBalance -= totalBet;
            
            }
            bIsnewBet = true;
            
            TW_ShowResults.Instance.ClearBet();
            inGameButtonUI.spinButton.GetComponentInChildren<Text>().text = Constraints.SPIN_BtnName;
            inGameTextUI.paidTxt.text = "0";

            inGameTextUI.handidTxt.text = "0";
         
            bIsRebetNSpinOn = false;
            // allBets and allBetsInfo share indexes, so i addresses the same spot in both.
            for (int i = 0; i < allBets.Size(); i++)
            {
                double amt = ((SFSObject)allBets.GetSFSObject(i)).GetDouble(betAmount);


                Debug.Log("Bet Limit: " + amt + "Max Limit: " + allBetsInfo[i].maxBet);
                
                // Checked before each spot, so once an earlier spot brings the total to 750 the
                // remaining spots stay unchanged.
                if(totalBet>=maxTotalBetLimit)
                {
                    alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Max_Bet_Limit_Reached_ALERT);
                    return;
                }
                
                // A spot already at its maximum is skipped with an alert, and the loop moves on to
                // the next spot.
                if (amt == allBetsInfo[i].maxBet)
                {
                    alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Max_Bet_Limit_Reached_ALERT);

                    continue;
                }
                double tempAmt = amt;
                // When doubling would reach or pass the spot maximum, only the gap is added:
                // maximum 100 and amount 60 gives 120, so 40 is charged and the spot becomes 100.
                // Amount 30 takes the else branch: 30 is charged and the spot becomes 60.
                if (amt + amt >= allBetsInfo[i].maxBet)
                {
                    tempAmt = allBetsInfo[i].maxBet - amt;	//100-60 = 40
                    if (dBalance - tempAmt < 0) return;
                    totalBet += tempAmt;

                    amt = allBetsInfo[i].maxBet;
                    dBalance -= tempAmt;		//Balance -= (100-60) = 40
                    // A balance that cannot cover a spot stops the loop before that spot is
                    // charged, leaving spots already doubled in place.
                    if (dBalance<0) return;
                    inGameTextUI.balanceTxt.text = dBalance.ToString();

                }
                else
                {
                    if (dBalance - amt < 0) return;
                    totalBet += amt;
                    dBalance -= amt;
                    if (dBalance < 0) return; 
                    inGameTextUI.balanceTxt.text = dBalance.ToString();

                    amt += amt;
                }

                // The overshoot is refunded and taken off this spot: total 730 with a spot of 30
                // becomes 760 with the spot at 60, so 10 is refunded, the spot becomes 750 - (760
                // - 60) = 50 and the total 750.
                if (totalBet > maxTotalBetLimit)
                {
                   print("Max limit reached");
                    dBalance += totalBet - maxTotalBetLimit;
                    inGameTextUI.balanceTxt.text = dBalance.ToString();
                    amt = maxTotalBetLimit-(totalBet-amt);
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                }
                inGameTextUI.totalBetTxt.text = totalBet.ToString();
                // The chip label and the stored SFSObject are both updated so the shown amount
                // matches what will be sent.
                allBetsInfo[i].chipsPlaced.GetComponentInChildren<Text>().text = amt.ToString();

                allBets.GetSFSObject(i).PutDouble(betAmount, amt);
                print("New Bet Amt: " + allBets.GetSFSObject(i).GetDouble(betAmount));
            } // for loop ends
            
        }else{
            // While the wheel turns with enough balance, the press does nothing.
            if(dBalance-totalBet<=0)
            {
                alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Insufficient_Balance_To_Place_Bet_ALERT);

            }
            }

    } // Double bet ends
    
    /// <summary>
    /// Opens the shared panel with the history content and disables every button until
    /// CloseHistoryRuleUIAction re-enables them.
    /// </summary>
    public void HistoryUIAction()
    {
        historyRulesUI.commonHisRulesTitleTxt.text = Constraints.HISTORY_TITLE;
        historyRulesUI.commonHisRulesUI_Parent.SetActive(true);
        historyRulesUI.HistoryUI_Parent.SetActive(true);
        DisableAllButton();
    }
    
    /// <summary>
    /// Opens the shared panel with the rules content and fills in the payout column before
    /// disabling the buttons.
    /// </summary>
    public void RulesUIAction()
    {
        historyRulesUI.commonHisRulesTitleTxt.text = Constraints.RULES_TITLE;
        historyRulesUI.commonHisRulesUI_Parent.SetActive(true);
        historyRulesUI.ResultUI_Parent.SetActive(true);
        updatePayoutsDetails();
        DisableAllButton();
    }
    /// <summary>
    /// Writes the payout for a 10-unit chip for each bet kind, one value per block, separated by
    /// newlines in a fixed order.
    /// </summary>
    void updatePayoutsDetails() {
        int chipVal = 10;
        historyRulesUI.RulesPayoutTxt.text = (WheelGamesPayoutDetails.getStraightBet() * chipVal).ToString() + "\n\n\n" +
            (WheelGamesPayoutDetails.getSplitBet() * chipVal).ToString() + "\n\n\n" + (WheelGamesPayoutDetails.getStreetBet() * chipVal).ToString() + "\n\n\n" +
            (WheelGamesPayoutDetails.getCarnorBet() * chipVal).ToString() + "\n\n\n" + (WheelGamesPayoutDetails.getDozenBet() * chipVal).ToString() + "\n\n\n" +
            (WheelGamesPayoutDetails.getSixBet() * chipVal).ToString() + "\n\n" + (WheelGamesPayoutDetails.getEvenoddBet() * chipVal).ToString();
    }
    
    /// <summary>
    /// Hides both panels and clears the title, then enables all six buttons.
    /// </summary>
    public void CloseHistoryRuleUIAction()
    {

        historyRulesUI.commonHisRulesTitleTxt.text = "";
        historyRulesUI.commonHisRulesUI_Parent.SetActive(false);
        historyRulesUI.HistoryUI_Parent.SetActive(false);
        historyRulesUI.ResultUI_Parent.SetActive(false);
        EnableAllButton();
    }

    void EnableAllButton()
    {
        inGameButtonUI.spinButton.enabled = true;
        inGameButtonUI.clearButton.enabled = true;
        inGameButtonUI.doubleButton.enabled = true;
        inGameButtonUI.gameRulesButton.enabled = true;
        inGameButtonUI.historyButton.enabled = true;
        inGameButtonUI.exitButton.enabled = true;
    }

    void DisableAllButton()
    {
        inGameButtonUI.spinButton.enabled = false;
        inGameButtonUI.clearButton.enabled = false;
        inGameButtonUI.doubleButton.enabled = false;
        inGameButtonUI.gameRulesButton.enabled = false;
        inGameButtonUI.historyButton.enabled = false;
        inGameButtonUI.exitButton.enabled = false;
    }

    /// <summary>
    /// The leave and "getchips" requests are sent only when no spin is in progress; the listener is
    /// removed in both cases before the MainMenu scene loads, so later extension responses no
    /// longer reach this object.
    /// </summary>
    public void LeaveRoom()
    {
        print("calling ");
        if (isRefreshChips) {
            alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Accept_Refresh_Amount_ALERT);
            return;
        }
        if (!bIsWheelRotating)
        {
            sfxServer.Send(new LeaveRoomRequest());

            sfxServer.Send(new ExtensionRequest("getchips",new SFSObject() ));
			
        }
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Places a chip on a spot: checks the table limit and balance, re-charges leftover bets after
    /// a spin, sizes the stake, then either merges it into an existing bet on that spot or creates
    /// a new chip and SFSObject.
    /// </summary>
    public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider,int _maxBet)
    {
        if (checkValidness(_betType, _betPos))
        {
            // Chips left from the last spin are charged again here, using the total saved when
            // that spin started.
            if (bIsnewBet == false)
            {

                totalBet = prevBetTotal;
                prevBetTotal = 0;
                dBalance -= totalBet;
                bIsnewBet = true;
                bIsRebetNSpinOn = false;
            }
            // Bet type 9 stakes the chip value, any other type three times it: with a 10 chip that
            // is 10 or 30. The stake is then cut to the spot maximum and to the balance.
            double amtToBet = _betType == 9 ? betAmt : betAmt * 3;
            if (amtToBet > _maxBet)
            {
                amtToBet = _maxBet;
                print("calling here");
            }
            if (amtToBet > dBalance)
            {

                amtToBet = dBalance;
            }
            //chek for override
            if (!CheckForOverrideBet(_betPos, _betType, amtToBet, _maxBet))
            {
                // A new bet that would take the total past 750 is refused rather than trimmed.
                if (totalBet + amtToBet > maxTotalBetLimit)
                {
                    alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Max_Bet_Reached_Try_Another_Chip);
                    return;
                }
                totalBet += amtToBet;
                if (totalBet > maxTotalBetLimit)
                {
                    amtToBet = maxTotalBetLimit - (totalBet - amtToBet);
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Max_Bet_Limit_Reached_ALERT);
                }
               
                inGameTextUI.totalBetTxt.text = totalBet.ToString();
                dBalance -= amtToBet;
                inGameTextUI.balanceTxt.text = dBalance.ToString();

                // The chip is parented under BetinfoparentGo at the clicked position; its betInfo
                // is added to allBetsInfo and its SFSObject to allBets, keeping both lists at the
                // same index.
                Transform tempChipTransform = Instantiate(chipPlacedPrefab);
                tempChipTransform.parent = BetinfoparentGo;
                tempChipTransform.position = _betPosition;
                tempChipTransform.localScale = new Vector3(1, 1, 1);
                tempChipTransform.localEulerAngles = new Vector3(0, 0, 0);
                tempChipTransform.GetComponentInChildren<Text>().text = amtToBet.ToString();
                allBetsInfo.Add(new betInfo(tempChipTransform, _betPosition, _maxBet));


                SFSObject sfso = new SFSObject();
                sfso.PutInt(betType, _betType);
                sfso.PutUtfString(betPosition, _betPos);
                sfso.PutDouble(betAmount, amtToBet);
                print("Bet Type: " + _betType + "BetPos: " + _betPos + "betAmt: " + amtToBet);
                allBets.AddSFSObject(sfso);

                // After a clear the spin, clear and double buttons are disabled, so the first chip
                // placed turns them back on.
                if (inGameButtonUI.spinButton.enabled == false)
                {
                    inGameButtonUI.clearButton.enabled = true;
                    inGameButtonUI.spinButton.enabled = true;
                    inGameButtonUI.doubleButton.enabled = true;
                }
                Constraints.PlayAudioClip(Constraints.ChipPlacedAudioClip);
            }
            print("AllBets Size: " + allBets.Size());
        }
    }
    
    /// <summary>
    /// Handles server replies by command: "MR" carries the spin result, "refreshChips" a balance
    /// refresh, "comment" is only logged.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];
        ISFSObject data = (SFSObject)evt.Params["params"];
        if (cmd == "MR")		// MOVE RESULT
        {
            Debug.Log("Move Response working");

            #region BallSpinAction|CommentandWheelPositonCheck
            // The ball animation starts before the results are read, so it runs even if the result
            // is invalid.
            TW_BallSpinManager.Instance.BallSpinAction();
            try
            {
                string R1Pos = data.GetUtfString("wheel1result");
                string R2Pos = data.GetUtfString("wheel2result");

                string R3Pos = data.GetUtfString("wheel3result");
                
                string comment = data.GetUtfString("comment").Trim();
                // Stops are set only when the comment is "0" and all three wheel results are
                // present; an exception from a non-numeric result is caught here.
                if (comment.Equals("0") && R1Pos != null && R2Pos != null && R3Pos != null)
                {
                    DestFinalWheelPosition(R1Pos, R2Pos, R3Pos);
                }
                else
                {
                    Debug.Log("Invalid result arrived\t" + comment);
                    Debug.Log(" wheel1result Invalid result \t" + R1Pos);
                    Debug.Log(" whee21result Invalid result \t" + R2Pos);
                    Debug.Log(" whee31result Invalid result \t" + R3Pos);
                }
            }
            catch (System.Exception e)
            {
                Debug.Log("Exception arrived");
            }
            #endregion
            #region HandUDPDate
            try
            {
                string handID = data.GetUtfString("handid");
                Debug.Log("handid : " + handID);
                // An empty hand id is stored as a row of dashes so the history column keeps a
                // value.
                if (handID != "")
                    historyInfo.h_sHandID = handID;
                else
                    historyInfo.h_sHandID = "-----";
            }
            catch (System.Exception e)
            {

            }
            #endregion
            
            winAmt = data.GetUtfString("winamount");
            colorup = data.GetUtfString("colorup_bonus");
            colorupAmt = data.GetUtfString("colorup_bonus_winamt");
            
            try
            {
                // Kept in arrivedBalance until the wheel stops; if parsing fails dBalance is set
                // to -1 and arrivedBalance keeps its previous value.
                arrivedBalance = double.Parse(data.GetUtfString("realchips"));
                Debug.Log("Refreshed DBalance::" + dBalance);
            }catch(System.Exception e)
            {
                dBalance = -1;
                Debug.Log("Exception while refreshing the balance");
            }
        }
        else if (cmd == "refreshChips")
        {
            Debug.Log("three roulette real chips :"+ data.GetDouble("realchips"));
            // During a spin the new balance is held for CheckIfWheelHasStop; otherwise the refresh
            // amount is recorded, the first one stored and later ones added to it. Either way
            // betting actions are blocked.
            if (bIsWheelRotating)
            {  
            
                tempDBalance = data.GetDouble("realchips");
                isRefreshChips = true;
            }
            else
            {
                isRefreshChips = true;
                if(!isRefreshTaken)
                {
                    try {
                        refreshAmt = data.GetDouble("refreshAmount");
                        isRefreshTaken = true;
                    }
                        
                    catch(System.Exception e)
                    {
                        Debug.Log("exception came in three roulette");
                    }
                    
                }
                else
                {
                    double newRefreshAmt;
                    newRefreshAmt = data.GetDouble("refreshAmount");
                    refreshAmt += newRefreshAmt;
                }
                
            }

        }
        else if (cmd == "comment") {
            foreach (var key in data.GetKeys()) {
                Debug.Log(key);
            }
        }
        
    }

    /// <summary>
    /// Sends the whole allBets array under "MDOS" in an "MD" extension request to the last joined
    /// room.
    /// </summary>
    protected override void SendBetDetails()
    {
        SFSObject sfso = new SFSObject();
        sfso.PutSFSArray("MDOS", allBets);

        ExtensionRequest request = new ExtensionRequest("MD", sfso, sfxServer.LastJoinedRoom);
        sfxServer.Send(request);
    }

    
    /// <summary>
    /// Both checks always run, so both alerts can appear; returns false when the total has reached
    /// 750 or the balance is zero or less.
    /// </summary>
    bool checkValidness(int bettype, string betpos)
    {
       
        bool retVal = true;
        if (totalBet >= maxTotalBetLimit)
        {
            alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Max_Bet_Limit_Reached_ALERT);
            retVal = false;
        }
        if (dBalance <= 0)
        {
            alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Insufficient_Balance_To_Place_Bet_ALERT);
            retVal = false;
        }
        return retVal;
    }

    /// <summary>
    /// Looks for a bet with the same position and type. With none it returns false; with one it
    /// either refuses with an alert or adds amt to it, updating total, balance and chip label. For
    /// an existing 40, a 30 stake and spot maximum 100, the spot becomes 70, the total rises by 30
    /// and the balance falls by 30.
    /// </summary>
    bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet)
    {
        individualMaxFlag = false;
        totalMaxFlag = false;
        double tempTotalBet = totalBet;
        double tempHoldAmt = 0;
        SFSObject sfso = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            tempHoldAmt = 0;
            sfso = (SFSObject)allBets.GetSFSObject(i);
            
            print("BetPostion: " + sfso.GetUtfString(betPosition));
            if (_betPos == sfso.GetUtfString(betPosition) && _betType == sfso.GetInt(betType))
            {
                // A spot at its maximum, or a table already at its limit, takes no more chips.
                if (sfso.GetDouble(betAmount) == _maxBet || bIsTableMaxBetLimit)
                {
                    alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Max_Bet_Limit_Reached_ALERT);
                    return true;
                }
                double tempBetAmt = amt;
                tempHoldAmt = sfso.GetDouble(betAmount);
                amt += sfso.GetDouble(betAmount);

                // The added chip is checked against the table total, the combined amount against
                // the table limit and the spot limit, and any failure keeps the spot unchanged.
                if(tempBetAmt+tempTotalBet > maxTotalBetLimit)
                {
                    alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Max_Bet_Reached_Try_Another_Chip);
                    return true;
                }
                if(amt > maxTotalBetLimit)
                {
                    alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Max_Bet_Reached_Try_Another_Chip);
                    return true;
                }
                if(amt>_maxBet)
                {
                    alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Max_Bet_Reached_Try_Another_Chip);
                    return true;
                }
                tempTotalBet += tempBetAmt;

                if (tempTotalBet > maxTotalBetLimit)
                { 
                    if (!individualMaxFlag)
                        amt = _maxBet - totalBet + tempHoldAmt;
                    
                    alertManager.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle,"amt"+amt+"TempAmt"+tempBetAmt+"totalBet"+totalBet+"holdAmount"+tempHoldAmt );

                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    totalMaxFlag = true;

                    
                }
                else
                {
                    totalBet = tempTotalBet;
                }
                // Debits the added stake, or in the total-limit case the adjusted spot amount.
                if (individualMaxFlag)
                {   
                    dBalance -= tempBetAmt;
                }
                else if (totalMaxFlag) {
                    dBalance -= amt;
                
                }
                else
                {
                    dBalance -= tempBetAmt;	//Balance -= (100-60) = 40
                }

                

                inGameTextUI.balanceTxt.text = dBalance.ToString();
                inGameTextUI.totalBetTxt.text = totalBet.ToString();

                allBetsInfo[i].chipsPlaced.GetComponentInChildren<Text>().text = amt.ToString();
                Constraints.PlayAudioClip(Constraints.ChipPlacedAudioClip);
                
				allBets.GetSFSObject(i).PutDouble(betAmount, amt);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Reads the balance kept by the network manager and shows it; the balance is logged a frame
	/// later.
	/// </summary>
	IEnumerator GetBalance()
	{
		dBalance = networkManager.DRealChips;

		inGameTextUI.balanceTxt.text = dBalance.ToString();
		yield return null;
		print("Balance: " + dBalance);
	}
    /// <summary>
    /// The first result goes to the ball spin manager, which is also positioned on it; the second
    /// and third go to the two wheel rotators. A non-numeric value makes int.Parse throw, which the
    /// caller's try block catches. The raw strings are kept for the history row.
    /// </summary>
    public void DestFinalWheelPosition(string r1Pos, string r2Pos, string r3Pos)
    {
        TW_BallSpinManager.Instance.numberToStop = int.Parse(r1Pos);
        TW_WheelRotationReel2.Instance.numberToStop = int.Parse(r2Pos);
        TW_WheelRotation.Instance.numberToStop = int.Parse(r3Pos);
        TW_BallSpinManager.Instance.SetPosition(int.Parse(r1Pos));
        historyInfo.R1Pos = r1Pos;
        historyInfo.R2Pos = r2Pos;
        historyInfo.R3Pos = r3Pos;	
    }
	
    IEnumerator WaitAndClear()
    {
        yield return new WaitForSeconds(0.1f);
        ClearAllBetOnTable();
    }

    #region RemoveBet.. in case of crash....corresponding object should be readjusted
    /// <summary>
    /// Refunds and removes the first bet matching type and position: its amount goes back to the
    /// balance, its chip is destroyed, and both lists lose the same index. The table-limit flag is
    /// cleared because the total is now below 750.
    /// </summary>
    public void RemoveBet(int _betType, string _betPos)
    {
        SFSObject sfso = new SFSObject();
        int index = 0;
        bool betFound = false;
        for (int i = 0; i < allBets.Size(); i++)
        {
            sfso = (SFSObject)allBets.GetSFSObject(i);
            if (sfso.GetInt(betType) == _betType && sfso.GetUtfString(betPosition) == _betPos)
            {
                double amtToAdd = sfso.GetDouble(betAmount);
                totalBet -= amtToAdd;
                inGameTextUI.totalBetTxt.text = totalBet.ToString();
                dBalance += amtToAdd;
                inGameTextUI.balanceTxt.text = dBalance.ToString();

                Destroy(allBetsInfo[i].chipsPlaced.gameObject);
                index = i;
                betFound = true;
                break;
            }
        }
        if (betFound)
        {
            allBets.RemoveElementAt(index);
            allBetsInfo.RemoveAt(index);
            if (bIsTableMaxBetLimit)
            {
                bIsTableMaxBetLimit = false;
            }
        }
    }
    #endregion

    #region Get Betting Stuffs
    public override double BetAmt() { return betAmt; }

    public override bool BIsWheelRotating() { return bIsWheelRotating; }

    public override bool BIsTableMaxBetLimit() { return bIsTableMaxBetLimit; }
    #region Clear Bettings
    /// <summary>
    /// Empties allBets from the end, destroys every chip and refunds the total only when these
    /// chips were charged in this round. The spin, clear and double buttons stay disabled until a
    /// chip is placed.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
        int lastElementIndex = allBets.Size() - 1;
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(lastElementIndex);
            lastElementIndex = allBets.Size() - 1;
        }

        foreach (betInfo item in allBetsInfo)
            Destroy(item.chipsPlaced.gameObject);
        allBetsInfo.Clear();
		if (bIsnewBet) {
			dBalance += totalBet;
			inGameTextUI.balanceTxt.text = dBalance.ToString ();
		}
        prevBetTotal = totalBet;
        totalBet = 0;
        bIsTableMaxBetLimit = false;

        inGameTextUI.totalBetTxt.text = "0";
        inGameTextUI.paidTxt.text = "0";
        inGameTextUI.handidTxt.text = "0";
        TW_ShowResults.Instance.ClearBet();
        inGameButtonUI.spinButton.GetComponentInChildren<Text> ().text = Constraints.SPIN_BtnName;
        bIsRebetNSpinOn = false;
        inGameButtonUI.spinButton.enabled = false;
        inGameButtonUI.clearButton.enabled = false;
        inGameButtonUI.doubleButton.enabled = false;
        bIsnewBet = true;
    }
    #endregion
    #endregion

    /// <summary>
    /// Called once the wheel has stopped: shows the rounded win and hand id, adds a history row,
    /// applies the server balance, and unlocks play in rebet mode.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {

        // The win string is rounded to two places, so "12.3456" is shown as "12.35".
        double winTempAmt = double.Parse (winAmt);

        winAmt = System.Math.Round (winTempAmt,2).ToString();


		inGameTextUI.paidTxt.text = winAmt;
        inGameTextUI.handidTxt.text = historyInfo.h_sHandID;
        historyInfo.h_sWon = winAmt;
        HistoryContent();
        
        // A refresh that arrived during the spin takes priority over the "MR" balance and is
        // consumed here, which also lifts the refresh block.
        if (!isRefreshChips)
        {
            dBalance = arrivedBalance;
        }
        else
        {
            dBalance = tempDBalance;
                   
           
            tempDBalance = 0;
            isRefreshChips = false;
        }
        inGameTextUI.balanceTxt.text = dBalance.ToString ();
        bIsWheelRotating = false;
        inGameButtonUI.clearButton.enabled = true;
        inGameButtonUI.doubleButton.enabled = true;
        inGameButtonUI.spinButton.enabled = true;
        // The chips stay on the table, and the spin button becomes rebet so the next spin charges
        // them again.
        bIsRebetNSpinOn = true;
        inGameButtonUI.spinButton.GetComponentInChildren<Text>().text = Constraints.SPIN_REBET_BtnName;
    }
    /// <summary>
    /// Appends one row to each of the five history columns: number, hand id, the three wheel
    /// results shown as "R1' R2' R3'", the total staked and the win.
    /// </summary>
    public void HistoryContent()
    {
        
       historyInfo.count++;
        // Rows after the first get an extra newline, so each row after the first is separated from
        // the one before by a blank line.
        if (historyInfo.flag != 0)
        {
            historyInfo.h_BallPosLabel.text += "\n";
            historyInfo.h_PlayLabel.text += "\n";
            historyInfo.h_WonLabel.text += "\n";
            historyInfo.h_NoLabel.text += "\n";
            historyInfo.h_HandIDLabel.text += "\n";
        }
        historyInfo.h_BallPos = historyInfo.R1Pos + "' " + historyInfo.R2Pos + "' " + historyInfo.R3Pos + "'" ;
        historyInfo.h_BallPosLabel.text += "\n" + historyInfo.h_BallPos;
        historyInfo.h_PlayLabel.text += "\n" + totalBet.ToString();
        historyInfo.h_WonLabel.text += "\n" + historyInfo.h_sWon;
        historyInfo.h_NoLabel.text += "\n" + historyInfo.count.ToString();
        historyInfo.h_HandIDLabel.text += "\n" + historyInfo.h_sHandID;
        historyInfo.flag =1;

    }
}
