/*
 * Runs one timed betting round after another. FixedUpdate turns a shared stopwatch plus a server
 * time offset into a round clock. The clock colours the countdown, opens and closes betting, and
 * at a fixed tick sends every placed bet as one extension request. Bets are held in two lists kept
 * at the same indexes: allBets holds the SFS objects that go to the server, and allBetsInfo holds
 * the chip visuals and limits. dBalance is the local, whole-number spendable balance. The "MR"
 * server response supplies the result, bonus and win, and starts the wheel and the multiplier
 * blink. CheckIfWheelHasStop later shows the win, the history and the server balance.
 * "refreshChips" responses build up a pending top-up that the player accepts through the blinking
 * refresh button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Requests;
using TMPro;
using System.Reflection;
using System;
using UnityEngine.Serialization;

public class LCTimerLogic : LCGameManager
{
    /// <summary>
    /// Supplies the display names that getResultName indexes by the numeric result.
    /// </summary>
    public LCTeamSelectorTimer TeamSelector;

    [SerializeField]
    Button stopAutoSpinButton;
	[SerializeField]
	Button clearButton;
    [SerializeField]
    Button rebetButton;
    [SerializeField]
    Button doubleButton;
    [SerializeField]
    Button RefreshButton;
    [SerializeField]
    Transform alertBox;
	[SerializeField]
	Transform winScreen;
    [SerializeField]
    Transform bonusWinScreen;
    [SerializeField]
    Transform bonusScreenParent;
    [SerializeField]
    TextMeshProUGUI bonusScreenText;
    [SerializeField]
	Text balanceLabel;
	[SerializeField]
	Text playerIDLabel;
	[SerializeField]
	Text HandIdLabel;
	[SerializeField]
	Text LblMessage;
	[SerializeField]
	Image highlightBG;


	[SerializeField]
	AudioClip clickSound;
	[SerializeField]
	AudioClip spinSound;
	[SerializeField]
	AudioClip trySound;
	[SerializeField]
	AudioClip winSound;

	[SerializeField]
	Text LblWinningHand;
    [SerializeField]
    Text m_lPlayLabel;
    [SerializeField]
    Text m_lWonLabel;
    [SerializeField]
    Text m_lNoLabel;
	
	
	public Canvas m_Canvas;
	/// <summary>
	/// Picked in ShowTweenLabel when a win is shown; ResetWinScreen checks it before hiding the
	/// bonus screen.
	/// </summary>
	LCWinScreen m_currentWinScreen;
	[SerializeField]
	Text LbHandId;

    /// <summary>
    /// Parsed from the "MR" response; ShowTweenLabel adds them into m_totalBonusAmount and then
    /// zeroes both.
    /// </summary>
    int bonusAmt,comboBonus;
    
	public Text[] payoutLabels;


	
	#region Local Environment Variables	Section
    /// <summary>
    /// The balance is kept in three parts. double_dBalance is the raw value, dBalance is its whole
    /// part and fractdBalance is the rest. For example, 123.75 splits into 123 and 0.75. Bet checks
    /// compare only against dBalance, so the fraction is shown on labels but is never staked.
    /// </summary>
    double double_dBalance = 0.00f;
	double dBalance = 0.00f;
	double fractdBalance = 0;
    
    public GameObject otherScript;

	private BingoAtlas bingoAtlas;
	[SerializeField]
	private UnityEngine.Sprite[] chips;
	LCResults results;
    bool ispastResult = true;
	/// <summary>
	/// Chip value thresholds, index-aligned with the chips sprite array; UpdatePlacedChip uses the
	/// highest threshold the amount reaches.
	/// </summary>
	int[] chipsAmount = { 2,5, 10, 50, 100, 500 };
	string m_winAmt = "0";

	/// <summary>
	/// True when the bets on the table have already been charged to dBalance this round.
	/// StartWheelRotation sets it false. Bet, remove, double and rebet paths then charge the
	/// carried-over bets again before changing them, and ClearAllBetOnTable refunds only while it
	/// is true.
	/// </summary>
	bool bIsnewBet = true;

	#endregion

	#region Network Variables
	string loadLevelLabel = "LuckyCricketTimer";
	double minBetAmount = 2;

	#endregion

    double arrivedBalance;
	LinkedList<string> prevResults = new LinkedList<string>();
    bool individualMaxFlag = false;
    bool totalMaxFlag = false;
    /// <summary>
    /// Server balance held back while a refresh is pending; SetWinAmount applies it instead of
    /// arrivedBalance and then zeroes it.
    /// </summary>
    double tempDBalance;
    /// <summary>
    /// Sum of every refreshAmount received since the last acceptance; stopBlinkRefresh adds it to
    /// dBalance and resets it.
    /// </summary>
    double refreshAmt=0;
    /// <summary>
    /// False until the first refresh of a batch starts the button blinking; later refreshes only
    /// add to refreshAmt.
    /// </summary>
    bool isRefreshTaken = false;
    /// <summary>
    /// Objects tagged "Disable", found once in Start; every Button under them is switched off while
    /// a history or rules window is open.
    /// </summary>
    GameObject[] m_gDisableClick;
    /// <summary>
    /// flag stays 0 until the first history row is written and then adds a separator line before
    /// each later row; count numbers the rows.
    /// </summary>
    int flag = 0;int count = 0;
    string handId;
    protected int numWheelStopMoving;
    public  UnityEngine.UI.Button mainclearBtn
    {
        get
        {
            return clearButton;
        }
    }
    public UnityEngine.UI.Button maindoubleBtn
    {
        get
        {
            return doubleButton;
        }
    }
    public string LC_Result { get; set; }
    public string m_sWon { get; set; }
    public int m_totalBonusAmount { get; set; }
	/// <summary>
	/// Creates dictBetRegions so OnBetRegionCreated has a dictionary to add to, and hides every
	/// history slot until results fill it.
	/// </summary>
	void Awake()
	{
		dictBetRegions = new Dictionary<LCBetRegion.BetType, List<LCBetRegion>>();
        for(int i=0;i < m_prevResults.Length; i++)
        {
            m_prevResults[i].gameObject.SetActive(false);
        }
	}

    AudioSource audioSrc;

    [SerializeField]
    Text txtBonus;
    [SerializeField]
    Image imageBonus;
    [SerializeField]
    Transform LightAnimation;
    [SerializeField]
    Transform BonusLightAnimation;
    [SerializeField]
    LCBetRegion[] betRegions;
    [SerializeField]
    LCHistoryResult[] m_prevResults;
    [SerializeField]
    Color[] numberColors;
    /// <summary>
    /// Number of history slots filled so far; the fill paths stop raising it once it reaches the
    /// slot array length.
    /// </summary>
    int m_prevResultCount;
    [SerializeField]
    Text m_timerLabel;
    [SerializeField]
    Image m_clockTimer;
    /// <summary>
    /// Zones in seconds measured against the remaining time, which is green zone minus tot. With
    /// 40, 15 and 5: tot 28 leaves 12 and shows yellow, tot 36 leaves 4 and shows red, and tot 10
    /// leaves 30 and shows green.
    /// </summary>
    [SerializeField]
    float m_greenZone = 40f;
    [SerializeField]
    float m_yellowZone = 15f;
    [SerializeField]
    float m_redZone = 5f;

	/// <summary>
	/// The steps run in dependency order. The network manager must be found before its server is
	/// read, allBets must exist before any bet is placed, and bingoAtlas must be set before
	/// pastResult builds sprites from it.
	/// </summary>
	void Start()
	{
		try
		{
            // Any failure to switch to full-screen native resolution is ignored so the rest of
            // setup still runs.
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
		}
		catch (Exception)
		{
		}
        results = GetComponent<LCResults>();

		networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();

		audioSrc = GetComponent<AudioSource>();
        
		sfxServer = networkManager.SfxServer;

		// The same handler is removed in OnDestroy so a destroyed scene object stops receiving
		// server responses.
		sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);



		allBets = new SFSArray();

		allBetsInfo = new List<betInfo>();
        
        // The lookup runs once, so objects tagged later are not covered by SetClickButtons.
        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");

        bingoAtlas = otherScript.GetComponent<BingoAtlas>();

        HistoryWindow.SetActive(false);
        RulesWindow.SetActive(false);
        alertBox.gameObject.SetActive(false);
        RefreshButton.GetComponent<Image>().color = Color.green;
        RefreshButton.gameObject.SetActive(false);
        try
        {
            EnableRebetButton(false);
            EnableClearButton(false);
            EnableDoubleButton(false);
            
            highlightBG.gameObject.SetActive(false);
            txtBonus.gameObject.SetActive(false);
            imageBonus.gameObject.SetActive(false);
            audioSrc.clip = clickSound;
        }
        catch (Exception)
		{
		}

        // Player ID & Player Balance from Network Manager
        playerIDLabel.text = networkManager.userID;

        HandIdLabel.text = "";
        
        // GetBalance sets the balance before its first yield, so the label is filled on this
        // frame.
        StartCoroutine(GetBalance());


        // IsReady gates keyboard shortcuts, refresh handling and the post-win reset.
        IsReady = true;
        pastResult();
        SetObjectValues();
    }
    
	
	/// <summary>
	/// Built only from whole-second integers, so the exact equality tests against tick values in
	/// FixedUpdate are reliable.
	/// </summary>
	float tot = 0;
    bool mrFlag;
    private bool sendFlag=false;
    private bool sentStatusFlag = false;
    private bool refreshatend=false;
    private bool totInitFlag = false;
    float m_aspect;
    /// <summary>
    /// Extra seconds added to the stopwatch in FixedUpdate; SetTime folds it into
    /// networkManager.timeValue and zeroes it again.
    /// </summary>
    int correction;
    bool isDirty;
    bool spinflag;
    bool clearable;
    bool bFreeSpins;
    bool bfsWheel;
    int freeSpinsRemaining;
    int freeSpinsResult;
    double freeSpinsWinAmt;
    bool bBonus;
    bool isWaitingForResponse;
    bool bMsgDirty;
    bool emptyflag = true;
    int deltatime = 36;
    bool bIsInitbet = true;
    string bonusValue = "";
    /// <summary>
    /// Runs only while the network manager's waitFlag is set. Each step recomputes tot, the seconds
    /// into the round, as correction plus stopwatch seconds plus the server offset. Several fixed
    /// steps fall inside the same second, so each check below fires on several consecutive steps;
    /// flags such as sentStatusFlag and totInitFlag make the one-time actions happen once.
    /// </summary>
    void FixedUpdate()
	{
        if (networkManager.waitFlag)
        {
            int correct = correction + ElapsedSeconds;
            networkManager.SetLuckyChanceTimerValue(correct);
            correct = correction + ElapsedSeconds;

            // tot is the round position in whole seconds; the later branches compare it with the
            // zones and with LuckyChanceTimerValue.
            tot = correct + networkManager.getTimeValue;
            checkNetwork();
            // On the step after tot reached LuckyChanceTimerValue, the send and end-of-cycle
            // checks are skipped once and the flag is cleared.
            if (totInitFlag)
            {
                totInitFlag = false;
            }
            else
            {
                // When tot equals deltatime, the bet send is armed once per cycle. sentStatusFlag
                // blocks repeats during the same second until the end-of-cycle branch clears it.
                if (tot == deltatime && sentStatusFlag == false)
                {


                    sendFlag = true;
                    sentStatusFlag = true;
                    bIsWheelRotating = false;


                }
                if (tot == networkManager.LuckyChanceTimerValue)
                {

                    try
                    {
                        totInitFlag = true;



                    }
                    catch (Exception e)
                    {
                        Debug.LogError("EXCEPTION: in decrement Time:  " + e);
                    }
                }

            }
            // At tot 0 a single prompt is chosen by priority: pending refresh, carried bets
            // awaiting rebet, no chip selected, then a generic request. ShowAlert ignores repeats
            // while one is visible, so the repeated steps show it only once.
            if (tot == 0)
            {
                if (isRefreshChips)
                {
                    ShowAlert("Accept Refresh Amount", true);
                }
                else if (totalBet > 0 && bIsRebetNSpinOn == true)
                {
                    ShowAlert("Please click on Rebet button", true);

                }
                else if (betAmt == 0)
                {
                    ShowAlert("Please select a Chip before placing bets!", true);
                }
                else
                {
                    ShowAlert("Please Place The Bet", true);
                }
            }
            // totflag false is the betting phase; it turns true once tot reaches the green zone,
            // and the else branch then runs the hidden-clock and end-of-cycle handling.
            if (!networkManager.totflag)
            {
                if (tot >= 0 && tot <= m_greenZone)
                {
                    // Yellow band: remaining time at or under the yellow zone but above the red
                    // zone. Betting stays open and the history and rules buttons are re-enabled.
                    if (m_greenZone - tot <= m_yellowZone && m_greenZone - tot > m_redZone)
                    {
                        if (Historybutton.interactable == false)
                        {
                            Historybutton.interactable = true;
                            Rulesbutton.interactable = true;
                        }
                        BetAcceptFlag = true;
                        m_clockTimer.color = Color.yellow;
                        m_timerLabel.color = Color.yellow;
                    }
                    else if (m_greenZone - tot <= m_redZone)
                    {
                        BetAcceptFlag = false;
                        m_clockTimer.color = Color.red;
                        m_timerLabel.color = Color.red;


                        Historybutton.interactable = false;
                        Rulesbutton.interactable = false;

                        if (IsWindowOpened == true)
                        {
                            HideHistory();
                            HideRules();
                        }

                        if (rebetButton.gameObject.activeSelf == true)
                        {
                            EnableRebetButton(false);
                        }
                        if (clearButton.gameObject.activeSelf == true)
                        {
                            clearButton.gameObject.SetActive(false);
                            doubleButton.gameObject.SetActive(false);
                        }
                    }
                    else
                    {

                        if (Historybutton.interactable == false)
                        {
                            Historybutton.interactable = true;
                            Rulesbutton.interactable = true;
                        }

                        BetAcceptFlag = true;
                        m_clockTimer.color = Color.green;
                        m_timerLabel.color = Color.green;

                        // A carried-over stake shows the rebet button again in the green phase,
                        // and the win light animation is told to stop.
                        if (bIsRebetNSpinOn == true && rebetButton.gameObject.activeSelf == false)
                        {
                            EnableRebetButton(true);
                        }
                        txtBonus.gameObject.SetActive(false);
                        imageBonus.gameObject.SetActive(false);
                        stopResultAnimation = true;

                    }
                    // The clock drains as tot rises. For example, tot 10 with a green zone of 40
                    // gives a fill of 0.75.
                    m_clockTimer.fillAmount = (1 - tot / m_greenZone);
                    if (tot == m_greenZone)
                    {
                        networkManager.totflag = true;
                        BetAcceptFlag = false;
                    }
                    // Shows the remaining seconds with two digits, for example tot 28 with a green
                    // zone of 40 shows "00:12".
                    m_timerLabel.text = "00:" + (m_greenZone - tot).ToString("00");


                }
            }
            else
            {
                
                // Between the end of betting and LuckyChanceTimerValue, the clock and label are
                // hidden and bets are refused.
                if (tot > m_greenZone && tot <= networkManager.LuckyChanceTimerValue)
                {
                    BetAcceptFlag = false;
                    m_clockTimer.color = Color.clear;
                    m_timerLabel.color = Color.clear;

                    m_timerLabel.text = " ";
                    m_clockTimer.fillAmount = 0;
                }


                // Near the end of the cycle the send guard is re-armed. checkNclearRebet empties
                // the table if the balance cannot cover the last stake, and any bets left switch
                // the round into rebet mode.
                if (tot >= networkManager.LuckyChanceTimerValue - 1)
                {
                    sentStatusFlag = false;
                    checkNclearRebet();
                    if (totalBet > 0)
                    {
                        bIsRebetNSpinOn = true;
                    }


                    m_clockTimer.fillAmount = 0;
                }
            }
            // SendBetDetails clears sendFlag first, so a throw later in the send does not resend
            // on the next step. In rebet mode the table is cleared and an empty bet is sent.
            if (sendFlag)
            {

                try
                {
                    if (!IsRebet)
                    {
                        SendBetDetails(totalBet == 0);
                        stopBlinkResult();
                    }
                    else
                    {
                        ClearAllBetOnTable();
                        SendBetDetails(true);
                        stopBlinkResult();
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
    /// <summary>
    /// Tracks the camera aspect for SetWheelPosition and maps C, D and keypad period to clear,
    /// double and rebet. Each shortcut acts only while its button is visible, so it follows the
    /// same gating as the on-screen buttons.
    /// </summary>
    private void Update()
    {
        if(m_aspect != Camera.main.aspect)
        {
            m_aspect = Camera.main.aspect;                 
        }

        if (!IsWindowOpened && IsReady)
        {

            if (Input.GetKeyDown(KeyCode.C))
            {
                if (clearButton.gameObject.activeSelf) ClearAllBet();
            }
            else
            {
                if (Input.GetKeyDown(KeyCode.D))
                {
                    if (doubleButton.gameObject.activeSelf) DoubleBet();
                }
                else
				{
					if(Input.GetKeyDown(KeyCode.KeypadPeriod))
					{
						if(rebetButton.gameObject.activeSelf) 
							Rebet();
					}
						
				}
            }
        }
    }
    

    private bool networkAlertStarted = false;

    /// <summary>
    /// Shows the network alert once per instance, because nothing here clears networkAlertStarted;
    /// that alert then returns to the login screen.
    /// </summary>
    private void checkNetwork()
    {
        if (!sfxServer.IsConnected && !networkAlertStarted)
        {
            networkAlertStarted = true;

            showAlertBoxNW("Please Wait Network is not Responding", 2);

        }
    }
    private void checkNetwork1()
    {
        showAlertBoxNW("Please Wait Network is not Responding", 2);

    }
    
    /// <summary>
    /// Writes directly to the alert box without the bMsgDirty check used by ShowAlert. Type 2 also
    /// schedules hiding the box and reloading login; other types leave it visible.
    /// </summary>
    private void showAlertBoxNW(string msg, int type)
    {
        alertBox.gameObject.SetActive(true);
        alertBox.GetComponentInChildren<Text>().text = msg;
        if (type == 2)
        {
            StartCoroutine(HideAlertNetwork());
        }
    }
    
    IEnumerator HideAlertNetwork()
    {
        yield return new WaitForSeconds(3f);

        hideAlertBox();
        networkManager.reLoadLoginScreen();
    }
    private void hideAlertBox()
    {
        alertBox.gameObject.SetActive(false);
        alertBox.GetComponentInChildren<Text>().text = "";
    }
    /// <summary>
    /// Waits three seconds, shows a re-login alert, then loads scene index 0.
    /// </summary>
    IEnumerator reLoadLoginScreen()
    {
        yield return new WaitForSeconds(3f);

        ShowAlert("ReLogin Again");
        SceneManager.LoadScene(0);
    }

    


    /// <summary>
    /// Shifts networkManager.timeValue by the gap between v and the current stopwatch-plus-offset.
    /// For example, v 20 against a current sum of 15 adds 5, and correction is then zeroed so
    /// FixedUpdate does not add it twice.
    /// </summary>
    void SetTime(int v)
    {
        correction = v - (ElapsedSeconds + networkManager.getTimeValue);
        networkManager.timeValue = networkManager.timeValue + correction;
        correction = 0;
    }

    /// <summary>
    /// Integer division truncates, so 2999 ms counts as 2 seconds.
    /// </summary>
    public int ElapsedSeconds
    {
        get
        {
            return (int)(NetworkManager.st.ElapsedMilliseconds / 1000);
        }
    }

    /// <summary>
    /// Checks the widest aspect first and takes the first match. For example, 16:9 (about 1.78)
    /// gets 580, and anything under 1.25 falls to 515.
    /// </summary>
    void SetWheelPosition()
    {
        RectTransform rt = wheelPanel.GetComponent<RectTransform>();

        if (m_aspect >= 1.7f)
        {
            rt.sizeDelta = new Vector3(580, 580, 0);
        }
        else if (m_aspect >= 1.6f)
        {
            rt.sizeDelta = new Vector3(575, 575, 0);
        }
        else if (m_aspect >= 1.5f)
        {
            rt.sizeDelta = new Vector3(555, 555, 0);

        }
        else if (m_aspect >= 1.25f)
        {
            rt.sizeDelta = new Vector3(490, 490, 0);
        }
        else
        {
            rt.sizeDelta = new Vector3(515, 515, 0);
        }


    }

    /// <summary>
    /// Groups regions by bet type and creates each type's list the first time a region of that type
    /// registers.
    /// </summary>
    public override void OnBetRegionCreated(LCBetRegion region)
    {
        List<LCBetRegion> regions;
        if (!dictBetRegions.TryGetValue(region.betType, out regions))
        {
            regions = new List<LCBetRegion>();
            dictBetRegions.Add(region.betType, regions);
        }
        regions.Add(region);
    }

	void OnDestroy()
	{
		sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
	}

    /// <summary>
    /// Appends one row across five column labels. After the first row, every column first gets an
    /// extra newline so the columns stay aligned. Regular and free-spin rows get a number, hand id
    /// and stake, and the won column shows "-" while free spins remain. Other rows leave the number
    /// and hand id blank and show "-" for the stake.
    /// </summary>
    public void HistoryContent()
    {

        Debug.Log("112233 Update History content flag: "+flag+"bFreeSpins: "+bFreeSpins+"bfsWheel:"+bfsWheel);
        if (flag != 0)
        {
            LbHandId.text += "\n";
            LblWinningHand.text += "\n";
            m_lPlayLabel.text += "\n";
            m_lWonLabel.text += "\n";

            m_lNoLabel.text += "\n";
        }
        
        if (!bfsWheel || bFreeSpins)
        {
            Debug.Log("here 1 IF");

            count++;

            m_lNoLabel.text += "\n"+ count;
            LbHandId.text += "\n" + handId;
            m_lPlayLabel.text += "\n"+totalBet;
            
            if (!bFreeSpins)
            {
                m_lWonLabel.text += "\n"+m_sWon;

            }
            else
            {
                if (freeSpinsRemaining > 0)
                {
                    m_lWonLabel.text += "\n-";
                }
                else
                {
                    m_lWonLabel.text += "\n" + m_sWon;
                }
            }


        }
        
        else
        {
            Debug.Log("here 1 ELSE ");
            m_lNoLabel.text += "\n";
            LbHandId.text += "\n";
            m_lWonLabel.text += "\n"+m_sWon;
            m_lPlayLabel.text += "\n-";


        }
        Debug.Log("Errro LC Result:"+LC_Result);
        // LC_Result must parse as an integer within the team-name array, or the parse or the index
        // throws.
        LblWinningHand.text +="\n" + getResultName(int.Parse(LC_Result));
        // A bonus index above zero is appended in brackets after the winning name.
        if (m_indexBonusResult > 0)
        {
            LblWinningHand.text += " (" + m_indexBonusResult.ToString() + ")";
        }
        
        flag = 1;
    }

    string getResultName(int no)
    {
        string[] names = TeamSelector.GiveTeamPlayerName();

        return names[no];
        
    }

    /// <summary>
    /// isDirty blocks opening while either window is already open, and a pending refresh must be
    /// accepted first.
    /// </summary>
    public void ShowHistory()
    {
        if (isDirty)
            return;

        if(isRefreshChips == true)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        isDirty = true;
        DisplayHistory(true);
    }
    public void HideHistory()
    {
        DisplayHistory(false);
        isDirty = false;
    }
    /// <summary>
    /// In rebet mode only the rebet button is toggled. Otherwise opening hides clear and double and
    /// sets clearable, so closing shows them again and resets it.
    /// </summary>
    void DisplayHistory(bool bShow)
    {
        HistoryWindow.SetActive(bShow);

        if (bIsRebetNSpinOn)
            EnableRebetButton(!bShow);
        else if (bShow == true || clearable == true)
        {
            EnableClearButton(!bShow);
            EnableDoubleButton(!bShow);
            clearable = bShow;
        }

        EnableRulesButton(!bShow);

        SetClickButtons(!bShow);

        IsWindowOpened = bShow;

    }

    public void ShowRules()
    {
        if (isDirty)
            return;
        if (isRefreshChips == true)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        isDirty = true;
        DisplayRules(true);
    }


    public void HideRules()
    {
        DisplayRules(false);
        isDirty = false;
    }
    void DisplayRules(bool bShow)
    {
        IsWindowOpened = bShow;
        RulesWindow.SetActive(bShow);

        if (bIsRebetNSpinOn)
            EnableRebetButton(!bShow);
        else if (bShow == true || clearable == true)
        {
            EnableClearButton(!bShow);
            EnableDoubleButton(!bShow);
            clearable = bShow;
        }


        EnableHistoryButton(!bShow);

        SetClickButtons(!bShow);
    }

    /// <summary>
    /// Toggles enabled on every Button under each tagged object; the GameObjects stay active.
    /// </summary>
    void SetClickButtons(bool bEnable)
    {
        foreach (var item in m_gDisableClick)
        {
            var subItems = item.GetComponentsInChildren<Button>();

            foreach (var subItem in subItems)
            {
                subItem.enabled = bEnable;
            }
        }
    }

    /// <summary>
    /// Sets the label from the network manager's real-chip value, then yields one frame.
    /// </summary>
    IEnumerator GetBalance()
    {
        float value = Time.deltaTime;
        SetBalanceAmout(networkManager.DRealChips);
        yield return null;
    }
    
    /// <summary>
    /// Splits the amount into whole and fraction parts. The int cast truncates toward zero, so
    /// 250.40 gives 250 and 0.40, and -1.5 gives -1 and -0.5. The label shows the two parts summed
    /// to two decimals.
    /// </summary>
    void SetBalanceAmout(double _balanceAmt)
    {
        double_dBalance = _balanceAmt;
        dBalance = (int)double_dBalance;
        fractdBalance = double_dBalance - dBalance;
        balanceLabel.text = (dBalance + fractdBalance).ToString("0.00") ?? "";
    }

    /// <summary>
    /// Every check runs even after one fails, so several alerts may be requested, but ShowAlert
    /// keeps only the first while it is visible. The result is false if the table total is at its
    /// maximum, the chip exceeds the whole balance, the position would stay under its minimum, or
    /// the position is already at its maximum. For example, with a minimum of 10, an empty position
    /// and a 5 chip, 5 is under 10 and the check fails.
    /// </summary>
    bool checkValidness(int bettype, string betpos, int minBet, int maxBet, double betAmt)
    {
        bool ans = true;
        if (totalBet >= maxTotalBetLimit)
        {
            ShowAlert("Total Max Bet Limit Reached!", true);
            ans = false;
        }

        if (betAmt > dBalance)
        {
            ShowAlert("Insufficient Balance To Place Bet", true);
            ans = false;

        }
        if (getBetAmtOnPos(bettype, betpos) + betAmt < minBet)
        {
            if (dBalance < minBet)
            {
                ShowAlert("Insufficient Balance To Place Bet", true);
            }
            else
                ShowAlert("Minimum play amount is " + minBet + " Board Bet position", true);
            ans = false;

        }
        if (getBetAmtOnPos(bettype, betpos) >= maxBet)
        {
            ShowAlert("Maximum play amount is " + maxBet + " Board Bet position", true);
            ans = false;

        }

        return ans;
    }
    
	/// <summary>
	/// Sums every stored bet matching both type and position. AddSFSBetObject merges repeat bets
	/// into the existing entry, so that path leaves at most one match.
	/// </summary>
	double getBetAmtOnPos(int bettype,string betPos)
	{
		double _amt = 0;
		SFSObject reqObj = new SFSObject();
		for (int i = 0; i < allBets.Size(); i++)
		{
			reqObj = (SFSObject)allBets.GetSFSObject(i);
			if (betPos == reqObj.GetUtfString(LCGameManager.betPosition) && bettype == reqObj.GetInt(LCGameManager.betType))
			{
				_amt += reqObj.GetDouble(LCGameManager.betAmount);
			}
		}
		return _amt;
	}

    /// <summary>
    /// Places the selected chip on a region. The request is refused in rebet mode or when
    /// validation fails. On the first bet after a spin, a stake the balance can cover is restored
    /// as totalBet and charged again; otherwise the table is cleared. The chip then either merges
    /// into an existing entry through CheckForOverrideBet or becomes a new entry with its own chip
    /// object.
    /// </summary>
    public override void AddSFSBetObject(LCBetRegion betRegion)
	{
        // With no stake yet, the previous result's region blink and highlight are cleared so the
        // new round starts plain.
        if (totalBet <= 0)
        {
            stopBlinkResult();
            highlightBG.gameObject.SetActive(false);
        }
        if (bIsRebetNSpinOn == true)
        {
            ShowAlert("Please Click on Rebet button", true);
		}
		else
		{
			if (checkValidness(betRegion.BetTypeNumber, betRegion.BetPos, betRegion.minBetLimit, betRegion.maxBetLimit, betAmt))
			{
	
				if (bIsnewBet == false)
				{
					if(checkNclearRebet())
					{
	
						totalBet = prevBetTotal;
						dBalance = dBalance - totalBet;
					}
					prevBetTotal = 0;
					bIsnewBet = true;
					bIsRebetNSpinOn = false;
				}
				var betAmount = betAmt;
				// A chip larger than the region's maximum is refused outright with an alert and is
				// not trimmed.
				if(betAmount > betRegion.maxBetLimit)
				{
					betAmount = betRegion.maxBetLimit;
					ShowAlert("Maximum play amount is " + betRegion.maxBetLimit + " Board Bet position", true);
					return;
				}
				else if (betAmount > dBalance)
				{
					// A chip larger than the balance is reduced to the remaining balance, but only
					// if that still takes the position above its minimum.
					if(getBetAmtOnPos(betRegion.BetTypeNumber, betRegion.BetPos)+dBalance > betRegion.minBetLimit)
						betAmount = dBalance;
					else
					{
						ShowAlert("Insufficient balance to play", true);
						return;
					}
				}
				// False means no entry exists for this position yet. For example, totalBet 480
				// with a 50 chip and a table maximum of 500 is refused here.
				if (CheckForOverrideBet(betRegion.BetPos, betRegion.BetTypeNumber, betAmount, betRegion.maxBetLimit) == false)
				{
					if (totalBet + betAmount > maxTotalBetLimit)
					{
						ShowAlert("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip", true);
						return;
					}
	
					totalBet = (totalBet + betAmount);
	
					totalBetLabel.text = totalBet+"";
	
					dBalance = (dBalance - betAmount);
					balanceLabel.text = (dBalance + fractdBalance).ToString("0.00") ?? "";
					// Parenting keeps the world scale by default, so the local scale is forced to
					// 1 again after the chip is placed under the region's BetPos child.
					Transform chip = Instantiate(chipPlacedPrefab);
	
					chip.localScale = new Vector3(1, 1, 1);
					Transform aBetRegion = betRegion.transform.Find("BetPos");
					chip.SetParent(aBetRegion);
					chip.position = aBetRegion.position;
					chip.localScale = new Vector3(1, 1, 1);
	
	
					UpdatePlacedChip(chip, betAmount);
					// Added at the same index as the matching allBets entry. RemoveBet,
					// CheckForOverrideBet and DoubleBet read both lists with one index.
					allBetsInfo.Add(new betInfo(chip, betRegion.maxBetLimit,betAmount.ToString(),(int)betRegion.betType, betRegion.BetPos));
	
					SFSObject betPlaced = new SFSObject();
	
					betPlaced.PutInt(LCGameManager.betType, betRegion.BetTypeNumber);
					betPlaced.PutUtfString(LCGameManager.betPosition, betRegion.BetPos);
					betPlaced.PutDouble(LCGameManager.betAmount, betAmount);
					betPlaced.PutInt(LCGameManager.maxbetlimit, betRegion.maxBetLimit);
	
					allBets.AddSFSObject(betPlaced);
                    try
                    {
                        audioSrc.clip = clickSound;
                        audioSrc.Play();
                    }
                    catch (Exception)
                    {
                        
                    }
                    // The first bet of a round swaps the rebet button for clear and double.
                    if (!clearButton.gameObject.activeSelf)
                    {
                        if (rebetButton.gameObject.activeSelf == true)
                        {
                            EnableRebetButton(false);
                        }
                        EnableClearButton(true);
                        EnableDoubleButton(true);
                    }
                }
			}
		}
	}

    /// <summary>
    /// Returns true whenever an entry for this position already exists, whether the chip was added
    /// or refused, so the caller must not add a new entry. The chip is refused if the position
    /// already holds its maximum or the table is flagged at maximum. It is also refused if it would
    /// push the table total over the limit or the position over the table or position maximum.
    /// Otherwise it is merged in place.
    /// </summary>
    bool CheckForOverrideBet(string _betPos, int _betType,double amt,int _maxBet)
    {

        double splitAmt = 0;

        individualMaxFlag = false;
        totalMaxFlag = false;
        double trackTB = totalBet;//Temporary backup

        SFSObject reqObj = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            reqObj = (SFSObject)allBets.GetSFSObject(i);
            double threshold = reqObj.GetDouble(LCGameManager.betAmount);
            if (_betPos == reqObj.GetUtfString(LCGameManager.betPosition)
                && _betType == reqObj.GetInt(LCGameManager.betType))
            {
                if (threshold == _maxBet || bIsTableMaxBetLimit)
                {
                    ShowAlert("Max Bet Limit Reached!", true);
                    return true;
                }
                double temp = amt;
                amt += threshold;
                if (temp + trackTB > maxTotalBetLimit) //Checking for Total Max Bet Limit In Coming (Global)
                {
                    ShowAlert("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!", true);
                    return true;
                    
                }

                if (amt > maxTotalBetLimit)
                {
                    ShowAlert("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!", true);
                    return true;
                    
                }
                if (amt > _maxBet) //Checking for Max Bet Limit In Coming (Individual)
                {
                    
                        ShowAlert("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!", true);
                    return true;
                }
                trackTB += temp;
                if (trackTB > maxTotalBetLimit)
                {//Track to check whether it goes outside the range of maxtotalbetlimit : Global
                    if (!individualMaxFlag)
                    {
                        splitAmt = _maxBet - totalBet;
                        amt = splitAmt + threshold;
                    }
                    totalBet = maxTotalBetLimit;
                    bIsTableMaxBetLimit = true;
                    totalMaxFlag = true;
                }
                
                else
                {
                    totalBet = trackTB;
                }

                // The balance drops by the chip value. For example, 20 already on a position with
                // a 10 chip, position max 100, total 50 and table max 500 gives amt 30, total 60
                // and a balance 10 lower.
                if (individualMaxFlag)
                    dBalance = dBalance - temp;
                else if (totalMaxFlag)
                    dBalance = dBalance - splitAmt;
                else
                    dBalance = dBalance - temp;
				
                balanceLabel.text = (dBalance + fractdBalance).ToString("0.00") ?? "";
                totalBetLabel.text = totalBet + "" ?? "";
                
                
                // Updates the chip visual and the stored amount at the same index i that matched.
                UpdatePlacedChip(allBetsInfo[i].chipsPlaced, amt);
                allBets.GetSFSObject(i).PutDouble(LCGameManager.betAmount, amt);
                
                try
                {
                    audioSrc.clip = clickSound;
                    audioSrc.Play();
                }
                catch (Exception)
                {
                    
                }
                return true;
            }
        }


        return false;
    }

    /// <summary>
    /// The label shows the raw amount, and the sprite is the highest threshold the amount reaches.
    /// For example, 75 reaches 2, 5, 10 and 50, so it uses index 3; anything under 2 uses index 0;
    /// 700 uses index 5.
    /// </summary>
    void UpdatePlacedChip(Transform bet, double amt)
	{
        bet.GetComponentInChildren<Text>().text = amt + "";

        var chip = bet.GetComponentInChildren<Image>();

        int chipIndex = 0;

        for (int i = 0; i < chipsAmount.Length; i++)
        {
            if (amt >= chipsAmount[i])
            {
                chipIndex = i;
            }
        }

        chip.sprite = chips[chipIndex];
    }
    

    /// <summary>
    /// Handles "MR" and "refreshChips" only while the active scene is loadLevelLabel. Other
    /// commands do nothing here.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
	{
		string cmd = (string)evt.Params["cmd"];

		ISFSObject respObj = (SFSObject)evt.Params["params"];
        Debug.Log("Response Called At Point:" + respObj.Size());
        Debug.Log("Response Called At Point:" + respObj.ToString());

        if (cmd == "MR") // After Move Response
		{
			Scene load = SceneManager.GetActiveScene();
			if (load.name.Equals(loadLevelLabel))
			{
				string comment = string.Empty;
				try
				{
                    handId = respObj.GetUtfString("handid");
					comment = respObj.GetUtfString("comment");
                    UnityEngine.Debug.Log("comment is handid :: "+handId+ "  comment : " + comment);

                }
                catch (Exception )
				{
				}
				// Only "0" counts as success. If reading handid or comment throws, comment stays
				// empty and the error alert is shown.
				if (comment != "0")
				{
					ShowAlert("ERROR - Server response: " + comment, true);
					return;
				}

				mrFlag = true;
				isWaitingForResponse = false;
                // bonusResult is the multiplier value GetSelectedSlotId must find; it is set
                // before StartWheelRotation begins the multiplier blink.
                bonusResult = int.Parse(respObj.GetUtfString("bonus"));
                StartWheelRotation();
                // A non-numeric result makes DestFinalWheelPosition throw; the catch shows the
                // network alert, which reloads the login screen.
                try
                {
                    string resultInfo = respObj.GetUtfString("result");
                    if (resultInfo != null)
                    {
                        DestFinalWheelPosition(resultInfo);
                    }

                    string _bonus = respObj.GetUtfString("bonus");
                    string _bonusamount = respObj.GetUtfString("bonusamount");
                    string _bonuscomboamount=respObj.GetUtfString("bonuscomboamount");
                    // TryParse leaves 0 when a field is missing or non-numeric, so the bonus index
                    // and amounts default to no bonus.
                    int.TryParse(_bonus, out m_indexBonusResult);
                    int.TryParse(_bonusamount, out bonusAmt);
                    int.TryParse(_bonuscomboamount, out comboBonus);
                    

                }
                catch (Exception)
                {
                    checkNetwork1();
                }
                

				// Kept as a string and parsed in SetWinAmount once the wheel stops.
				m_winAmt = respObj.GetUtfString("winamount");
				try
				{
					// The server balance is applied only in SetWinAmount. If parsing fails,
					// dBalance is set to -1 and arrivedBalance keeps its previous value.
					arrivedBalance = double.Parse(respObj.GetUtfString("realchips"));
				}
				catch (Exception)
				{
					dBalance = -1;
				}

                clr = false;

            }
        }

        if (cmd == "refreshChips")
        {
            Scene load = SceneManager.GetActiveScene();
            if (load.name.Equals(loadLevelLabel))
            {
                // If a move response has arrived and tot equals the server offset, the new balance
                // is held and the refresh is marked pending.
                if(tot == networkManager.getTimeValue && mrFlag)
                {
                    tempDBalance = respObj.GetDouble("realchips");
                    isRefreshChips = true;
                }
                // While waiting for a move response the refresh is dropped. While the wheel spins
                // or before Start finishes, only the new balance is kept for SetWinAmount.
                if (isWaitingForResponse)
                {
                    return;
                }
                isRefreshChips = true;
                if (bIsWheelRotating || !IsReady)
                {
                    tempDBalance = respObj.GetDouble("realchips");

                    return;
                }
                // The first refresh starts the blinking button; later ones add their amounts to
                // refreshAmt until the player accepts.
                if (!isRefreshTaken)
                {
                    try
                    {
                        refreshAmt = respObj.GetDouble("refreshAmount");
                        strtBlinkRefresh();
                        isRefreshTaken = true;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    double temp = respObj.GetDouble("refreshAmount");
                    refreshAmt += temp;
                }
            }
        }


		if (cmd == "comment")
		{
			string[] names = respObj.GetKeys();
		}
        if (cmd == "payoutdetails")
        {
            return;
        }
    }
	
    /// <summary>
    /// Scales each payout by 10 and shows two decimals, for example 3.5 becomes "35.00". A payout
    /// past the end of the label array throws, is logged and is skipped, and the loop continues.
    /// </summary>
    void UpdatePayoutWithLabels(List<double> payouts)
    {
        for (int i = 0; i < payouts.Count; i++)
        {
            try
            {

				payoutLabels[i].text = ((double)payouts[i] * 10).ToString("F2");

            }
            catch (Exception e)
            {
                Debug.Log("exception coming "+e.Message);
            }
            
        }
    }
    
    

    /// <summary>
    /// Builds "md" as "0,&lt;count&gt;," followed by each bet as type`position`amount, separated by
    /// commas with no trailing comma. For example, bets of 10 on type 1 position 3 and 5 on type 1
    /// position 7 give "0,2,1`3`10,1`7`5" with betamt 15. An empty table sends "0,0," and 0.
    /// </summary>
    public override void SendBetDetails(bool bEmpty = false)
    {
        Debug.Log("Sending movedetails to server::");

        sendFlag = false;
        emptyflag = bEmpty;

        SFSObject moveDetails = new SFSObject();

        string gameData;
        gameData = ""+0 + "," + allBets.Size() + ",";
        double amt = 0;
        for (int i = 0; i < allBets.Size(); i++)
        {
            SFSObject obj = (SFSObject)allBets.GetSFSObject(i);
            int bType = obj.GetInt(LCGameManager.betType);
            string tempBType = bType + "`";

            string bpos = obj.GetUtfString(LCGameManager.betPosition)+"`" ;


            double tempamt = obj.GetDouble(LCGameManager.betAmount);

            amt += tempamt;
            string damt = tempamt + (i == allBets.Size() - 1 ? "" : ",");
            string movedata = tempBType + bpos + damt;

            

            gameData += movedata;
        }


        Debug.Log("Final Data:" + gameData + ":Amount:" + amt);
        
        moveDetails.PutUtfString("md", gameData);
        
        moveDetails.PutDouble("betamt", amt);
        // Sent as the "R1" extension to the last joined room; the reply arrives in
        // OnGameMoveResponse as "MR".
        sfxServer.Send(new ExtensionRequest("R1", moveDetails, sfxServer.LastJoinedRoom));

        resetPrevResultHighlight(false);
        highlightBG.gameObject.SetActive(false);
    }

    
    /// <summary>
    /// Sets where the wheel stops and the result that history, blinking and names index. int.Parse
    /// throws on non-numeric input.
    /// </summary>
    public void DestFinalWheelPosition( string r1Pos)
    {
        baseWheel.NumberToStop = int.Parse(r1Pos);
       
        Debug.Log("R1:::"+ r1Pos);
        LC_Result = r1Pos;
    }

    /// <summary>
    /// Runs once per instance. It fills the history bar from the network manager's past results in
    /// order, logs and skips any entry that throws, then highlights the slot after the last one
    /// filled.
    /// </summary>
    void pastResult()
    {
        if (ispastResult == true) {
            ispastResult = false;
            if (networkManager.gamePastResult.Count > 0)
            {
                foreach (string res in networkManager.gamePastResult)
                {
                    try
                    {
                        UpdatePastHistoryBar(res);
                    }
                    catch
                    {
                        Debug.Log("exception came in pastresult");
                    }

                }
                resetPrevResultHighlight(true);
                
            }
        }
         
    }
    /// <summary>
    /// Fills only the next free slot. Once every slot is used, further past results are ignored
    /// instead of scrolled.
    /// </summary>
    void UpdatePastHistoryBar(string res)
    {
        int result = int.Parse(res);
        if (m_prevResultCount < m_prevResults.Length)
        {
            
            LCHistoryResult history = m_prevResults[m_prevResultCount];
            history.gameObject.SetActive(true);
            history.background.sprite = bingoAtlas.GetSpriteOfName("Bet" + res);
            history.SetResult(res,m_indexBonusResult.ToString(),numberColors[result]);            
            m_prevResultCount++;
        }
    }
    /// <summary>
    /// Starts the winning region's blink, then records the result. While slots are free, the next
    /// one is filled and highlighted before the count rises, so the new slot turns green. When all
    /// are full, each slot copies its right neighbour, the oldest drops out, and the new result
    /// goes in the last slot.
    /// </summary>
    void UpdateHistoryBar()
    {
        int result = int.Parse(LC_Result);
        blinkBetRegion();
        if (m_prevResultCount < m_prevResults.Length)
        {
            LCHistoryResult history = m_prevResults[m_prevResultCount];
            history.gameObject.SetActive(true);
            Debug.Log("result is Bet" + LC_Result);
            history.background.sprite = bingoAtlas.GetSpriteOfName("Bet" + LC_Result);
			history.SetResult(LC_Result,m_indexBonusResult.ToString(),numberColors[result]);
			resetPrevResultHighlight(true);
            m_prevResultCount++;
            Debug.Log("came here if ");
            return;
        }
        Debug.Log("length is :"+m_prevResults.Length);
        for (int i = 0; i < m_prevResults.Length - 1; i++)
        {
            m_prevResults[i].background.sprite = bingoAtlas.GetSpriteOfName("Bet" + m_prevResults[i + 1].textResult.text.Trim());
			m_prevResults[i].SetResult(m_prevResults[i+1]);
        }
        m_prevResults[m_prevResults.Length - 1].background.sprite = bingoAtlas.GetSpriteOfName("Bet" + result.ToString());

        Debug.Log("came here else ");
        m_prevResults[m_prevResults.Length - 1].SetResult(LC_Result,m_indexBonusResult.ToString(),numberColors[result]);
		resetPrevResultHighlight(true);





    }



    /// <summary>
    /// Started by name so stopBlinkResult can stop it with the same string; string stops do not
    /// stop coroutines started by reference.
    /// </summary>
    void blinkBetRegion()
    {
        StartCoroutine("blinkResult");


    }
    /// <summary>
    /// Does nothing before the first result; otherwise stops the blink and restores the winning
    /// region to white.
    /// </summary>
    void stopBlinkResult()
    {
        if (LC_Result != null)
        {
            StopCoroutine("blinkResult");
            int no = System.Convert.ToInt32(LC_Result);
            betRegions[no].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
    }
    /// <summary>
    /// timer is never changed inside the loop, so the region alternates green and white every 0.3 s
    /// until stopBlinkResult stops it.
    /// </summary>
    IEnumerator blinkResult()
    {
        int res = System.Convert.ToInt32(LC_Result);
        float timer = 0f;
        timer += Time.deltaTime;
        while (timer > 0f)
        {

            betRegions[res].GetComponent<Image>().color = Color.green;

            yield return new WaitForSeconds(0.3f);
            betRegions[res].GetComponent<Image>().color = Color.white;
            yield return new WaitForSeconds(0.3f);
        }

    }

    /// <summary>
    /// With true, the slot at m_prevResultCount is painted green, or index 11 once the count passes
    /// 11. With false, the slot before the count is painted white again, and nothing changes at
    /// count 0.
    /// </summary>
    void resetPrevResultHighlight(bool flag)
    {
        if (flag)
        {
            if (m_prevResultCount > 11)
            {
                m_prevResults[11].background.color = new Color(0f, 1f, 0f, 1f);

            }
            else
                m_prevResults[m_prevResultCount].background.color = new Color(0f, 1f, 0f, 1f);
        }
        else
        {
            if (m_prevResultCount > 11)
            {
                m_prevResults[11].background.color = new Color(1f, 1f, 1f, 1f);
            }
            else if (m_prevResultCount != 0)
            {
                m_prevResults[m_prevResultCount-1].background.color = new Color(1f, 1f, 1f, 1f);
            }

        }
    }


    public void SendBetInfo()
    {
        Debug.LogError(MethodBase.GetCurrentMethod().Name);
    }

    [SerializeField]
    List<int> m_UsedMultipliers = new List<int>();
    List<int> SuffledValues = new List<int>();
    [SerializeField]
    Transform[] m_Multipliers;
    [SerializeField]
    Text multiplierText;
    [SerializeField]
    Sprite[] m_SelectionSprite;
    int bonusResult;
    Image m_LastSelected;

    /// <summary>
    /// Writes each shuffled value into the first child Text of the matching multiplier slot, so
    /// m_Multipliers needs at least as many entries. bonusStrings gets the same values with an "X"
    /// suffix.
    /// </summary>
    void SetObjectValues()
    {
        SuffledValues = Shuffle(m_UsedMultipliers);
        for (int i = 0; i < SuffledValues.Count; i++)
        {
            m_Multipliers[i].GetChild(0).GetComponent<Text>().text = SuffledValues[i] + "";
        }

        bonusStrings = new string[SuffledValues.Count];
        for (int i = 0; i < SuffledValues.Count; i++)
        {
            bonusStrings[i] = SuffledValues[i]+"X";
        }
    }

    /// <summary>
    /// Swaps each position with a random one at or after it. Random.Range excludes the upper bound,
    /// so for a count of 4, index 1 swaps with one of 1 to 3. Returns the same list it was given.
    /// </summary>
    public static List<T> Shuffle<T>(List<T> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            T temp = list[i];
            int randomIndex = UnityEngine.Random.Range(i, list.Count);
            list[i] = list[randomIndex];
            list[randomIndex] = temp;

        }

        return list;

    }

    /// <summary>
    /// Every 0.2 s highlights a random multiplier slot and copies its text to multiplierText. While
    /// updateBonus stays true it starts a fresh copy of itself. Once it is cleared, the final
    /// highlight moves to a slot whose value equals bonusResult.
    /// </summary>
    IEnumerator StartBlinkingMultipliers()
    {
        
        int index = UnityEngine.Random.Range(0, m_Multipliers.Length);
        if (m_LastSelected)
        {
            m_LastSelected.sprite = m_SelectionSprite[0];
        }
        
        m_LastSelected = m_Multipliers[index].GetComponent<Image>();
        m_LastSelected.sprite = m_SelectionSprite[1];
        multiplierText.text = m_LastSelected.GetComponentInChildren<UnityEngine.UI.Text>().text;

        yield return new WaitForSeconds(0.2f);
        if (updateBonus)
        {
            StartCoroutine(StartBlinkingMultipliers());
        }
        else
        {
            int index2 = GetSelectedSlotId();
            m_LastSelected.sprite = m_SelectionSprite[0];
            m_LastSelected = m_Multipliers[index2].GetComponent<Image>();
            m_LastSelected.sprite = m_SelectionSprite[1];
            multiplierText.text = m_LastSelected.GetComponentInChildren<UnityEngine.UI.Text>().text;
        }
    }

    /// <summary>
    /// Random retry until a slot matches bonusResult. This needs that value to exist in
    /// SuffledValues, or the recursion never ends.
    /// </summary>
    int GetSelectedSlotId()
    {
        // Each try picks uniformly, so with one matching slot out of eight about eight tries are
        // expected.
        int index = UnityEngine.Random.Range(0, SuffledValues.Count);
        if(SuffledValues[index] == bonusResult)
        {
            return index;
        }
        return GetSelectedSlotId();
    }

    /// <summary>
    /// The blink starts first. RotateWheel sets updateBonus before the blink's first 0.2 s wait
    /// ends, so the blink keeps going. The current stake is saved and bIsnewBet cleared so the next
    /// bet or rebet charges it again.
    /// </summary>
    public override void StartWheelRotation()
    {
		
		StartCoroutine(StartBlinkingMultipliers());
        HideAlertBox();
        RotateWheel();

        prevBetTotal = totalBet;
        bIsnewBet = false;
    }

    

    /// <summary>
    /// bIsWheelRotating blocks refresh handling, doubling and odd/even bets until
    /// CheckIfWheelHasStop clears it.
    /// </summary>
    void RotateWheel()
	{
        bIsWheelRotating = true;

        StartCoroutine(StartBonusUpdating());

		baseWheel.StartRotating();

		
	}

    /// <summary>
    /// updateBonus is set before the first yield, so it is already true when the coroutine returns
    /// to its caller.
    /// </summary>
    IEnumerator StartBonusUpdating()
	{
        updateBonus = true;


        yield return new WaitForSeconds(0.2f);

        yield break;
    }

    int m_indexBonusResult;
    /// <summary>
    /// Clearing the flag makes StartBlinkingMultipliers settle on the bonusResult slot at its next
    /// tick.
    /// </summary>
    public override void StopUpdatingBonus()
	{
        updateBonus = false;
    }
    bool updateBonus;
    #region Bet Amt

    /// <summary>
    /// _chip is a 1-based index into betChips, and lastBetChip 0 means none was selected. The newly
    /// chosen chip button is made non-interactable to mark it, and the previous one is re-enabled.
    /// </summary>
    void AddChip(int _amt, int _chip)
    {
        betAmt = _amt;

        if (lastBetChip != 0)
        {
            betChips[lastBetChip - 1].interactable = true;
        }
            

        lastBetChip = _chip;

        betChips[lastBetChip - 1].interactable = false;
    }

    public void AddChip2()
    {
        AddChip(2, 1);
    }
    public void AddChip5()
    {
        AddChip(5, 2);
    }
    public void AddChip10()
    {
        AddChip(10, 3);
    }
    public void AddChip50()
    {
        AddChip(50, 4);
    }
    public void AddChip100()
    {
        AddChip(100, 5);
    }
    public void AddChip500()
    {
        AddChip(500, 6);
    }

    #endregion

    /// <summary>
    /// Removes entries from the end until allBets is empty and destroys every chip object. It
    /// refunds totalBet only if it was charged this round. The total before clearing is saved in
    /// prevBetTotal.
    /// </summary>
    protected override void ClearAllBetOnTable()
	{
		int tempLastIndex = allBets.Size()-1;
		while (allBets.Size() != 0)
		{
			allBets.RemoveElementAt(tempLastIndex);
			tempLastIndex = allBets.Size() - 1;
			
		}


		foreach (var item in allBetsInfo)
		{
			Destroy(item.chipsPlaced.gameObject);
		}

		allBetsInfo.Clear();

        if (bIsnewBet)
        {
            dBalance += totalBet;
            balanceLabel.text = (dBalance + fractdBalance).ToString("0.00");
        }
        prevBetTotal = totalBet;

        totalBet = 0;
		bIsTableMaxBetLimit = false;
		totalBetLabel.text = "";
		lastWin.text = "";
		results.ClearBet();

		bIsInitbet = true;
		bIsRebetNSpinOn = false;



        EnableClearButton(false);
        EnableDoubleButton(false);
        bIsnewBet = true;
        highlightBG.gameObject.SetActive(false);
    }

    bool clr = false;
    /// <summary>
    /// Shows the win, adds a history row unless handId is "0", and plays the win or try sound. It
    /// applies the server balance, or the held refresh balance if a refresh is pending, and clears
    /// the pending flag. handId must not be null here.
    /// </summary>
    public void SetWinAmount()
	{
        lastWin.text = m_winAmt;
        m_sWon = m_winAmt;
		if(!handId.Equals("0"))
		{
	        HandIdLabel.text = handId;
			HistoryContent(); 
		}
		else
		{
			 HandIdLabel.text = "-----";
		}
		
		double winAmt = double.Parse(m_winAmt);
		ShowTweenLabel(winAmt);
		
		if(winAmt >0)
		{
			GetComponent<AudioSource>().clip = winSound;
			GetComponent<AudioSource>().Play();
		}
		else
		{
			GetComponent<AudioSource>().clip = trySound;
			GetComponent<AudioSource>().Play();
		}

        if (!isRefreshChips)
        {
            SetBalanceAmout(arrivedBalance);
        }
        else
        {
            SetBalanceAmout(tempDBalance);
            tempDBalance = 0;
            isRefreshChips = false;


        }


        if (IsReady)
        {
            handId = "0";
        }
	}
    

    void ActivateMainWindow()
    {
        EnableWindows(true);
    }

    /// <summary>
    /// Marks the wheel stopped. Unless in free spins or a bonus, it stops the multiplier blink and
    /// settles the win. Placed chips are hidden but kept in allBetsInfo so Rebet can show them
    /// again. The result then goes into history.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {
        GetComponent<AudioSource>().loop = false;
        bIsWheelRotating = false;
        UnityEngine.Debug.Log("Alex : handId : " + handId);
        if (!handId.Equals("0"))
        {
            HandIdLabel.text = handId;
        }
        if (!bFreeSpins && !bBonus)
        {
            StopUpdatingBonus();
            SetWinAmount();
        }
        if(allBetsInfo!=null)
        {
            foreach (var item in allBetsInfo)
            {
                // Enumerating a Transform walks its direct children, so each chip's child objects
                // are hidden.
                foreach (var subitem in item.chipsPlaced)
                {
                    ((Transform)subitem).gameObject.SetActive(false);
                }
            }
        }
        UpdateHistoryBar();
        EnableWoLCheel(false);
        
    }

	
	#region Windows Events Handlers

	/// <summary>
	/// Returns early when the button is already in the requested state, so callers may call it
	/// freely.
	/// </summary>
	void EnableRebetButton(bool bEnabled)
	{
        if (rebetButton.gameObject.activeSelf == bEnabled)
            return;
        rebetButton.gameObject.SetActive(bEnabled);
	}

    void EnableClearButton(bool bEnabled)
    {
        if (clearButton.gameObject.activeSelf == bEnabled)
            return;
        clearButton.gameObject.SetActive(bEnabled);

    }
    void EnableDoubleButton(bool bEnabled)
    {
        if (doubleButton.gameObject.activeSelf == bEnabled)
            return;
        doubleButton.gameObject.SetActive(bEnabled);

    }
    /// <summary>
    /// Only acts on a button that is active; the disabled state is also shown by greying its image.
    /// </summary>
    void EnableHistoryButton(bool bEnabled)
    {
        if (Historybutton.gameObject.activeSelf)
        {
            Historybutton.interactable = bEnabled;
            if (bEnabled)
                Historybutton.GetComponentInChildren<Image>().color = Color.white;
            else
                Historybutton.GetComponentInChildren<Image>().color = Color.grey;
        }
    }
    void EnableRulesButton(bool bEnabled)
    {
        if (Rulesbutton.gameObject.activeSelf)
        {
            Rulesbutton.interactable = bEnabled;
            if (bEnabled)
                Rulesbutton.GetComponentInChildren<Image>().color = Color.white;
            else
                Rulesbutton.GetComponentInChildren<Image>().color = Color.grey;
        }
    }
    void EnableWoLCheel(bool bEnabled)
    {
        EnableClearButton(bEnabled);
        EnableDoubleButton(bEnabled);
    }
    void EnableWindows(bool bEnabled)
    {
        
        EnableHistoryButton(bEnabled);
        EnableRulesButton(bEnabled);
    }

    /// <summary>
    /// Returns true when the balance covers the previous stake. Otherwise it clears the table and
    /// returns false. For example, balance 30 against a previous stake of 50 clears it.
    /// </summary>
    bool checkNclearRebet()
    {
        bool flag = false;
        if (dBalance < prevBetTotal)
        {
            ClearAllBetOnTable();


        }
        else
        {
            flag = true;
        }
        return flag;

    }

    /// <summary>
    /// A temporary alert is ignored while another is showing; a non-temporary one always replaces
    /// it and stays up. Temporary alerts hide after 2 s through HideAlert, which is started by name
    /// so ShowTweenLabel can stop it.
    /// </summary>
    public override void ShowAlert(string msg, bool temp = true)
    {
        if (!bMsgDirty || !temp)
        {

            bMsgDirty = true;
            alertBox.gameObject.SetActive(true);
            alertBox.GetComponentInChildren<Text>().text = msg;

            if (temp)
                StartCoroutine("HideAlert");
        }
    }

    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(2f);
        HideAlertBox();
    }

    /// <summary>
    /// bMsgDirty is cleared only if the box was actually visible.
    /// </summary>
    void HideAlertBox()
    {
		if (alertBox.gameObject.activeSelf)
		{
            alertBox.gameObject.SetActive(false);
            bMsgDirty = false;
        }
    }
    /// <summary>
    /// Shows the highlight and starts the light animation. On a win it cancels any pending alert
    /// and picks the bonus or plain win screen, then plays "BonusAnim" plus the bonus index, so a
    /// plain win plays "BonusAnim0". ResetWinScreen then restores the windows.
    /// </summary>
    public void ShowTweenLabel(double winAmt)
    {
        highlightBG.gameObject.SetActive(true);
        StartCoroutine(PlayResultAnimation());
        if (winAmt > 0)
        {
            if (bMsgDirty)
            {
                StopCoroutine("HideAlert");
                HideAlertBox();
            }
            bMsgDirty = true;
            if (m_indexBonusResult > 0)
            {
                bonusScreenParent.gameObject.SetActive(true);
                m_currentWinScreen = bonusWinScreen.GetComponent<LCWinScreen>();
                bonusScreenText.text = m_indexBonusResult.ToString();
                m_totalBonusAmount = bonusAmt + comboBonus;
                bonusAmt = 0;
                comboBonus = 0;
            }
            else
            {
                m_currentWinScreen = winScreen.GetComponent<LCWinScreen>();
            }
            m_currentWinScreen.GetComponent<Animator>().Play("BonusAnim"+m_indexBonusResult);
        }
        m_totalBonusAmount = 0;
        StartCoroutine(ResetWinScreen());
    }
    /// <summary>
    /// After 1.5 s it hides the bonus screen if a win screen was chosen. After 0.2 s more it
    /// re-enables history and rules and releases the alert lock.
    /// </summary>
    IEnumerator ResetWinScreen()
    {
        yield return new WaitForSeconds(1.5f);
        if (bMsgDirty && m_currentWinScreen)
        {
            bonusScreenParent.gameObject.SetActive(false);
        }
         yield return new WaitForSeconds(0.2f);

        if (IsReady)
        {
            ActivateMainWindow();

        }
        bMsgDirty = false;
    }

    bool stopResultAnimation = false;
    /// <summary>
    /// Cycles green, red and yellow across the light children every 0.4 s until stopResultAnimation
    /// is set by the green phase or Rebet. For example, steps 0, 1, 2, 3 give green, red, yellow,
    /// green.
    /// </summary>
    IEnumerator PlayResultAnimation()
    {
        Color[] animationColors = { Color.green, Color.red, Color.yellow };
        stopResultAnimation = false;
        LightAnimation.gameObject.SetActive(true);
        if (m_indexBonusResult > 0)
        {
            BonusLightAnimation.gameObject.SetActive(true);
        }
        int index = 0;
        WaitForSeconds delay = new WaitForSeconds(0.4f);

        while (!stopResultAnimation)
        {
            Color animatedColor = animationColors[index++ % animationColors.Length];
            foreach (Transform item in LightAnimation)
            {
                item.GetComponent<Image>().color = animatedColor;
            }
            yield return delay;
        }
        
        LightAnimation.gameObject.SetActive(false);
        BonusLightAnimation.gameObject.SetActive(false);

    }

    #endregion 
    /// <summary>
    /// Removes the first entry matching type and position at the same index in both lists and
    /// destroys its chip. In normal mode the amount is refunded. In rebet mode with an uncharged
    /// carried stake, the rest is charged now, or the table is cleared if the balance cannot cover
    /// it. For example, a carried 50 made of 20 and 30, a balance of 100 and removing 20 leaves
    /// total 30 and balance 70.
    /// </summary>
    public override void RemoveBet(int _betType,string _betPos)
	{

		SFSObject reqObj = new SFSObject();
		int index = 0;
		bool found = false;
		for (int i = 0; i < allBets.Size(); i++)
		{
			reqObj = (SFSObject)allBets.GetSFSObject(i);
			if (reqObj.GetInt(LCGameManager.betType) == _betType && reqObj.GetUtfString(LCGameManager.betPosition) == _betPos)
			{
				if (!bIsRebetNSpinOn)
				{
					double bettingAmt = reqObj.GetDouble(LCGameManager.betAmount);
					totalBet -= bettingAmt;
					totalBetLabel.text = totalBet + "" ?? "";
					dBalance += bettingAmt;

				}
				else
				{

					double bettingAmt = reqObj.GetDouble(LCGameManager.betAmount);
					if (bIsnewBet == false && dBalance < totalBet - bettingAmt)
					{
						ClearAllBetOnTable();
						return;
					}
					totalBet -= bettingAmt;
					if (bIsnewBet == false)
					{
						prevBetTotal = 0;

						dBalance = dBalance - totalBet;

						bIsnewBet = true;
						bIsRebetNSpinOn = false;
					}

					totalBetLabel.text = totalBet + "" ?? "";
					prevBetTotal = totalBet;
				}
                balanceLabel.text = (dBalance + fractdBalance).ToString("0.00") ?? "";
                Destroy(allBetsInfo[i].chipsPlaced.gameObject);
				index = i;
				found = true;
				break;
			}
		}

		if (found)
		{
            allBets.RemoveElementAt(index);
			allBetsInfo.RemoveAt(index);
			if (bIsTableMaxBetLimit)
			{
				bIsTableMaxBetLimit = false;
			}
		}
        try
        {
            if (allBets.Size() <= 0 || allBets == null)
            {
                EnableClearButton(false);
                EnableDoubleButton(false);
            }
        }
        catch (Exception)
        {

        }
	}

	/// <summary>
	/// Refused while a refresh is pending, betting is closed, or rebet is required. Clearing then
	/// goes ahead unless the wheel is rotating and a response is awaited at the same time.
	/// </summary>
	public void ClearAllBet()
    {
        if(isRefreshChips == true)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        else if (BetAcceptFlag == false)
        {
            ShowAlert("No More Play Please", true);
            return;
        }
        else if (IsRebet)
        {
            ShowAlert("Please click on Rebet button", true);
            return;
        }
        if (!bIsWheelRotating || !isWaitingForResponse)
            {
            results.ClearBet();
            ClearAllBetOnTable();
            resetPrevResultHighlight(false);
            stopBlinkResult();
            highlightBG.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// WaitForSeconds(0) resumes on the next frame before clearing the table.
    /// </summary>
    IEnumerator WaitAndClear()
    {
        yield return new WaitForSeconds(0);
        ClearAllBetOnTable();
    }

	/// <summary>
	/// Charges the carried stake again if the wheel is idle and the balance covers totalBet, then
	/// shows the chips hidden at wheel stop. Otherwise it clears the table. The "00.00" format pads
	/// the balance label, for example 5.5 shows as "05.50".
	/// </summary>
	public void Rebet()
	{
		if (isRefreshChips == true)
		{
			ShowAlert("Please Accept Refresh Amount", true);
			return;
		}
		else if (BetAcceptFlag == false)
		{
			ShowAlert("No More Play Please", true);
			return;
		}

		lastWin.text = "";
		EnableRebetButton(false);
		bIsRebetNSpinOn = false;
		highlightBG.gameObject.SetActive(false);
		txtBonus.gameObject.SetActive(false);
        imageBonus.gameObject.SetActive(false);
		stopResultAnimation = true;
        resetPrevResultHighlight(false);

        if (!bIsWheelRotating)
		{
			if ((dBalance - totalBet) >= 0)
			{
				dBalance = dBalance - totalBet;
				balanceLabel.text = (dBalance + fractdBalance).ToString("00.00");

				bIsnewBet = true;
				bIsInitbet = false;
				results.ClearBet();

				bIsRebetNSpinOn = false;
				EnableClearButton(true);
                EnableDoubleButton(true);
				
				foreach (var item in allBetsInfo)
				{
					foreach (var subitem in item.chipsPlaced)
					{
						((Transform)subitem).gameObject.SetActive(true);
					}
				}
			}
			else
			{
                ShowAlert("Insufficient Balance", true);
                EnableClearButton(false);
                EnableDoubleButton(false);
                ClearAllBet();
                stopBlinkResult();
                return;

            }


        }

        HandIdLabel.text = "";
        stopBlinkResult();
    }

    /// <summary>
    /// True as soon as doubling any bet would pass its stored limit. For example, 30 against a
    /// limit of 50 gives 60, which is over.
    /// </summary>
    public bool isAnyBetReachedMaxBet()
    {
        bool flag = false;
        SFSObject tempObj = new SFSObject();
        for (int i = 0; i < allBets.Size() && !flag; i++)
        {
            tempObj = (SFSObject)allBets.GetSFSObject(i);
            double bettingAmt = tempObj.GetDouble(LCGameManager.betAmount);
            double temp = 0 + tempObj.GetInt(LCGameManager.maxbetlimit);
            if ((bettingAmt * 2) > temp)
            {
                flag = true;
            }
        }
        return flag;
    }

    /// <summary>
    /// With odd, the array indexes 1, 3, 5 and so on are checked; otherwise 0, 2, 4 and so on. Each
    /// runs checkValidness with the selected chip, which may also show an alert.
    /// </summary>
    private bool isAnyOddEvenBetReachedMaxBet(bool odd)
    {
        bool flag = false;
        SFSObject tempObj = new SFSObject();
        for(int i = 0; i < betRegions.Length ; i++)
        {
            bool sendBet = false;
            if (odd)
            {
                sendBet = ((i + 1) % 2 == 0);
            }
            else
            {
                sendBet = (i % 2 == 0);
            }
            if (sendBet)
            {
                LCBetRegion tmpbet = betRegions[i];
                bool flag1 = checkValidness(tmpbet.BetTypeNumber, tmpbet.BetPos, tmpbet.minBetLimit, tmpbet.maxBetLimit, betAmt);
                if(!flag1)
                {
                    flag = true;
                    break;
                }
            }
        }
        return flag;
    }

    /// <summary>
    /// Doubles every bet on the table within the per-bet and table limits. A carried stake from the
    /// last spin must be covered twice over: it is charged once here, then the doubling charges it
    /// again.
    /// </summary>
    public void DoubleBet()
    {
        if (bIsWheelRotating || isWaitingForResponse)
        {
            ShowAlert("Please Wait", true);
            return;
        }
        if (isRefreshChips == true)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        else if (BetAcceptFlag == false)
        {
            ShowAlert("No More Play Please", true);
            return;
        }
        else if (IsRebet)
        {
            ShowAlert("Please click on Rebet button", true);
            return;
        }


        if ((dBalance - totalBet) >= 0)
        {
            if (totalBet + totalBet > maxTotalBetLimit)
            {
                ShowAlert("Double Bet Can't be done, due to Max Bet Limit ", true);
                return;
            }
            if (isAnyBetReachedMaxBet())
            {
                ShowAlert("Max Bet limit would be exceeded for one or more bets", true);
                return;
            }

            if ((dBalance - totalBet) >= 0)
            {
                if (bIsnewBet == false)
                {
                    if ((dBalance - totalBet - totalBet) < 0)
                    {
                        ShowAlert("Insufficient balance to Double", true);
                        return;
                    }
                    dBalance -= totalBet;

                }
            }
            bIsnewBet = true;
           

            results.ClearBet();
            lastWin.text = "";
            
            bIsRebetNSpinOn = false;
            SFSObject tempObj = new SFSObject();
            for (int i = 0; i < allBets.Size(); i++)
            {
                tempObj = (SFSObject)allBets.GetSFSObject(i);
                double bettingAmt = tempObj.GetDouble(LCGameManager.betAmount);
                if (totalBet >= maxTotalBetLimit)
                {
                    ShowAlert("Total Max Bet Limit Reached!", true);
                    return;
                }
                // A bet already at its maximum is left as it is.
                if (bettingAmt == allBetsInfo[i].maxBet)
                {
                    ShowAlert("Max Bet Limit Reached!", true);
                }
                else
                {

                    double tempbet = bettingAmt;
                    // When doubling reaches the position maximum, only the gap is charged. For
                    // example, 25 with a maximum of 50 charges 25 and stores 50.
                    if ((bettingAmt + bettingAmt) >= allBetsInfo[i].maxBet)
                    {
                        tempbet = allBetsInfo[i].maxBet - bettingAmt;
                            totalBet = totalBet + (tempbet);
                        bettingAmt = allBetsInfo[i].maxBet;

                        dBalance = (dBalance - tempbet);

                        if (dBalance < 0)
                        {
                            return;
                        }

                        balanceLabel.text = (dBalance + fractdBalance).ToString("0.00") ?? "";
                    }
                    else
                    {
                        totalBet = totalBet + (bettingAmt);

                        dBalance = (dBalance - bettingAmt);
                        if (dBalance < 0)
                        {
                            return;
                        }

                        balanceLabel.text = (dBalance + fractdBalance).ToString("0.00") ?? "";

                        bettingAmt = bettingAmt + bettingAmt;
                    }
                    // If the table total passes its limit, this bet is trimmed to fit and the
                    // table is flagged at maximum. For example, total 520 against 500 with this
                    // bet at 60 stores 40.
                    if (totalBet > maxTotalBetLimit)
                    {
                        bettingAmt = (maxTotalBetLimit - (totalBet - bettingAmt));
                        totalBet = maxTotalBetLimit;
                        bIsTableMaxBetLimit = true;
                    }

                    totalBetLabel.text = totalBet + "";

                    UpdatePlacedChip(allBetsInfo[i].chipsPlaced, bettingAmt);
                    allBets.GetSFSObject(i).PutDouble(LCGameManager.betAmount, bettingAmt);
                }
            }
        }
        else
        {


            if ((dBalance - totalBet) <= 0)
            {
                ShowAlert("Insufficient balance to Double", true);
            }
        }
	}
    /// <summary>
    /// Places the selected chip on every second region. The odd flag selects which alternate
    /// regions, and AddSFSBetObject applies its own checks to each one.
    /// </summary>
    public void OddEvenBet(bool odd)
    {
        if (bIsWheelRotating || isWaitingForResponse)
        {
            ShowAlert("Please Wait", true);
            return;
        }
        if (isRefreshChips == true)
        {
            ShowAlert("Please Accept Refresh Amount", true);
            return;
        }
        else if (BetAcceptFlag == false)
        {
            ShowAlert("No More Play Please", true);
            return;
        }
        else if (IsRebet)
        {
            ShowAlert("Please click on Rebet button", true);
            return;
        }
        // BetAmt 0 means no chip has been chosen, so no bet is made.
        if (BetAmt == 0)
        {
            ShowAlert("Please select a Chip before placing bets!", true);
            return;
        }

        if ((dBalance - (BetAmt * 5)) >= 0)//while making odd/even bet the amount with is 5x greater than the selected chip
        {
            if ((totalBet + (BetAmt * 5)) > maxTotalBetLimit)
            {
                ShowAlert("Odd/Even Bet Can't be done, due to Max Bet Limit ", true);
                return;
            }
            if (isAnyOddEvenBetReachedMaxBet(odd))
            {
                ShowAlert("Max Bet limit would be exceeded for one or more bets", true);
                return;
            }

            
            bIsnewBet = true;


            results.ClearBet();
            lastWin.text = "";

            bIsRebetNSpinOn = false;
            

            for (int i = 0;i < betRegions.Length; i++)
            {
                bool sendBet = false;
                if (odd)
                {
                    sendBet = ((i+1)%2==0);
                }
                else
                {
                    sendBet = (i % 2 == 0);
                }
                if (sendBet)
                {
                    AddSFSBetObject(betRegions[i]);
                }
            }

        }else
        {
            ShowAlert("Insufficient balance to Double", true);
        }
    }



    #region  Refresh Button Code

    /// <summary>
    /// Accepting the refresh runs stopBlinkRefresh, which credits the pending amount.
    /// </summary>
    public void RefreshChips()
	{
		stopBlinkRefresh();
		
    }

    void strtBlinkRefresh()
    {
        RefreshButton.gameObject.SetActive(true);
        StartCoroutine("blinkButton");
        
    }
    /// <summary>
    /// Adds refreshAmt to the whole balance, then re-splits with the fraction. For example, 100, a
    /// fraction of 0.5 and a refresh of 20 give 120.5, stored as 120 and 0.5.
    /// </summary>
    void stopBlinkRefresh()
    {
        StopCoroutine("blinkButton");
        isRefreshChips = false;
        RefreshButton.GetComponent<Image>().color = Color.green;
        RefreshButton.gameObject.SetActive(false);
        dBalance = dBalance + refreshAmt;
        refreshAmt = 0;
        SetBalanceAmout(dBalance + fractdBalance);
        isRefreshTaken = false;
    }

    /// <summary>
    /// timer never changes in the loop, so the button alternates green and red every 0.4 s until
    /// stopBlinkRefresh stops it by name.
    /// </summary>
    IEnumerator blinkButton()
    {
        float timer = 0f;
        timer += Time.deltaTime;
        while (timer > 0f)
        {

            RefreshButton.GetComponent<Image>().color = Color.green;

            yield return new WaitForSeconds(0.4f);
            RefreshButton.GetComponent<Image>().color = Color.red;
            yield return new WaitForSeconds(0.4f);
        }

    }
    #endregion

    public override bool BIsTableMaxBetLimit()
	{
		
		return bIsTableMaxBetLimit;
	}
	public override bool BIsWheelRotating()
	{
		return bIsWheelRotating;
	}
	
	
    /// <summary>
    /// Leaves the current room first, then requests chips through the "getchips" extension with an
    /// empty payload.
    /// </summary>
    public void LevelSelect()
   {
        sfxServer.Send(new LeaveRoomRequest());
        sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));

    }
}
