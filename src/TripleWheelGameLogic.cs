/*
 * Runs a three-wheel betting table. The player picks a chip value and drops chips on bet regions.
 * Each accepted chip is recorded twice: as an SFS object in allBets, which is the payload for the
 * server, and as a betInfo in allBetsInfo, which is the chip drawn on screen. sendBetsInfo locks
 * the table and SendBetDetails sends the merged bets as an "MD" extension request.
 * OnGameMoveResponse reads the "MR" reply, sets the wheel stop numbers and stores the win and the
 * new balance, and CheckIfWheelHasStop then shows the result, the history and the balance and
 * offers Rebet. The shown balance is lowered locally as chips go down and raised again when bets
 * are cleared or removed. A "refreshChips" reply adds chips through a blinking refresh button, and
 * an auto-play toggle repeats Rebet and spin after each result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.UI;

public class TripleWheelGameLogic : DCGameManager
{
    public bool IsPlacingBet { get; set; }

    /// <summary>
    /// Static owner token. Start stores this instance's hash code here, and OnGameMoveResponse
    /// handles "MR" only when its own hash code matches, so only the instance that started last
    /// reacts to spin results.
    /// </summary>
    private static int HashId = -1;
    /// <summary>
    /// Status text from an "MR" reply. OnGameMoveResponse checks it to choose between the hand-ID
    /// path ("0") and the error path ("1").
    /// </summary>
    private string comment = "1";
    public Transform m_gOuterWheel;
    public Transform m_gInner1Wheel;
    public Transform m_gInner0Wheel;
    public bool ShowOuterwheelResult;
    public bool ShowInner1wheelResult;
    public bool ShowInner0wheelResult;
    public Transform wheelPanel;
    public bool StopRotation;
    public bool maxBetCheckFlag;
    /// <summary>
    /// RotateWheel starts Speed at 15 and lowers it by 4 per second of frame time, rotating all
    /// three wheel transforms by Speed each frame until it drops below StopSpeed.
    /// </summary>
    public float Speed;
    public float StopSpeed;

    private float outerwheelspeed;
    private float inner1wheelspeed;
    private float inner0wheelspeed;

    private ChangeBetPositions changeBetPos;
    public TripleWheelOuterSpin baseWheel1;
    public TripleWheelInner1Spin baseWheel2;
    public TripleWheelInner0Spin baseWheel3;

    /// <summary>
    /// Win amount from the reply's "winamount" as text. CheckIfWheelHasStop parses it, rounds it to
    /// two decimals for the labels and history, then empties it.
    /// </summary>
    private string winAmt = "0";
    private string CombineResult;
    public GameObject m_gResultAnimation;
    public GameObject m_gResultAnimBonus;
    public Text TextResult;
    public GameObject m_gCombineLabel;

    private BingoAtlas bingoAtlas;
    public GameObject otherScript;

    /// <summary>
    /// Public mirror of the inherited bIsWheelRotating flag. Both are set together when a spin
    /// starts and cleared together in showResults, and most table actions refuse to run while
    /// either is set.
    /// </summary>
    public bool isWheelRotating;
    /// <summary>
    /// sendBetsInfo sends nothing when dBalance plus totalBet is below this amount.
    /// </summary>
    private double minBetAmount = 2;
    /// <summary>
    /// True while the bets on the table have already been charged against dBalance.
    /// StartWheelRotation sets it false, so the bets left on the table from the last spin must be
    /// charged again (by Rebet, DoubleBet or the first new chip) before they count for the next
    /// round. ClearAllBetOnTable refunds totalBet only while it is true.
    /// </summary>
    private bool bIsnewBet = true;
    private String loadLevelLabel = "TripleWheel";
    private TripleResults results;
    public int tripleBetRangePos;
    public Transform ChipObj;

    /// <summary>
    /// Set by isAnyBetReachedMaxBet to the limit of the bet that would overflow if doubled, so
    /// DoubleBet can name it in its message.
    /// </summary>
    private double betLimit;
    /// <summary>
    /// Win amount of the last reply as a number. showResults plays the win sound when it is above
    /// zero and the try sound otherwise.
    /// </summary>
    private double tempval;
    private String bonus = "0";
    /// <summary>
    /// Balance from the reply's "realchips". CheckIfWheelHasStop applies it only after the wheels
    /// stop, unless a refresh arrived during the spin.
    /// </summary>
    private double arrivedBalance;
    public Text bonusLabel;
    private bool totalMaxFlag;
    private bool individualMaxFlag;
    public GameObject spinButton;
    public GameObject clearButton;
    public GameObject rebetButton;
    public GameObject doubleButton;
    public GameObject stopButton;
    /// <summary>
    /// The balance is kept split: double_dBalance is the full value, dBalance its whole part (which
    /// bets then raise and lower) and fractdBalance the remainder. Labels always show dBalance +
    /// fractdBalance; for example 125.75 becomes 125 and 0.75.
    /// </summary>
    private double double_dBalance;
    private double dBalance;
    private double fractdBalance;
    public Text balanceLabel;
    public Text playerIDLabel;
    public Text winLabel;
    /// <summary>
    /// True from a shown result until Rebet, a clear or a chip removal resets it. While it is true,
    /// AddSFSBetObject refuses new chips, and sendBetsInfo charges totalBet itself before spinning.
    /// </summary>
    private bool bIsRebetNSpinOn = false;
    public bool isWindowopend;
    /// <summary>
    /// Refreshed balance received while the wheels were turning. CheckIfWheelHasStop uses it in
    /// place of arrivedBalance and then zeroes it.
    /// </summary>
    private double tempDBalance;
    public bool isRefreshChips;
    public  GameObject RefreshButton;
    /// <summary>
    /// Refresh amounts received while idle, summed until RefreshChips adds them to dBalance.
    /// </summary>
    private double refreshAmt;
    /// <summary>
    /// Set after the first idle refresh starts the blinking button. Later refreshes are added to
    /// refreshAmt without starting another blink, until stopBlinkRefresh clears it.
    /// </summary>
    private bool isRefreshTaken;
    public GameObject m_gRulesWindow;
    public GameObject AlertBox;
    private GameObject AlertLabel;
    public Text alert;
    /// <summary>
    /// Newest-first result history for the three result labels. pr holds all three digits, pr1 the
    /// last two and pr2 the last one, padded with spaces; showResults prints at most eight of each.
    /// </summary>
    LinkedList<String> pr = new LinkedList<String>();
    LinkedList<String> pr1 = new LinkedList<String>();
    LinkedList<String> pr2 = new LinkedList<String>();
    /// <summary>
    /// Hand IDs already shown. CheckIfWheelHasStop skips a hand whose ID is in this list, so the
    /// same result is not shown or recorded twice.
    /// </summary>
    LinkedList<String> handslist = new LinkedList<String>();
    /// <summary>
    /// Static lists of the colliders under the sample and tripleBets rects. addColliders rebuilds
    /// them, and the two getters search them by name.
    /// </summary>
    private static List<Collider> doubleColliders = new List<Collider>();
    private static List<Collider> tripleColliders = new List<Collider>();
    bool clr = false;
    GameObject[] m_gDisableClick;
    GameObject[] m_gBetRegion;
    GameObject m_gHistory;

    String wheel1result;
    String wheel2result;
    String wheel3result;

    public Text m_lBallPosLabel;
    public Text m_lPlayLabel;
    public Text m_lWonLabel;
    public Text m_lNoLabel;
    public Text m_lHandIDLabel;

    /// <summary>
    /// flag marks that the history already has a row, so HistoryContent adds a blank separator
    /// line; count numbers the rows.
    /// </summary>
    int flag = 0;
    int count = 0;

    public string m_sBallPos;
    public string m_sWon;
    public string m_sHandID;

    public AudioClip clipSound;
    public AudioClip SpinSounds;
    public AudioClip trySound;
    public AudioClip winSound;

    public UnityEngine.UI.Button ButtonHistory;
    public UnityEngine.UI.Button ButtonRules;
    public Text hid;
    public GameObject spriteName;
    public GameObject wheelResultHigh;
    protected int numWheelStopMoving = 0;
    public Text OuterResultLabel;
    public Text Inner1ResultLabel;
    public Text Inner2ResultLabel;
    public Text resultlabel;
    private Toggle m_Toggle;
    public Text autospinvalue;
    /// <summary>
    /// Number of auto spins left. The plus and minus buttons step it through 10, 25, 50, 100 and
    /// 200, sendBetsInfo lowers it by one for each auto spin, and it returns to 10 once it reaches
    /// zero.
    /// </summary>
    private int noofautospins = 10;
    public bool isautoplay;
    public bool autowaittime;
    /// <summary>
    /// Set by sendAutoPlayBets so that Rebet goes straight on to sendBetsInfo; Rebet clears it once
    /// the spin is sent.
    /// </summary>
    private bool isrebetforauto = false;
    public Transform straightBets;
    public RectTransform[] sample;
    public RectTransform[] tripleBets;
    public GameObject[] m_gInnerResult;
    public GameObject[] m_gOuterResult;
    public GameObject[] m_gStraightResult;
    public GameObject doublerdbg;
    public GameObject triplerdbg;
    public Image resultbg;
    public Image resultbg1;
    public Image resultbg2;
    GameObject go3;
    GameObject go1;
    GameObject go5;
    /// <summary>
    /// Guard for AnimationCombineResult: 0 lets the next result fill the result animation, and 1
    /// blocks it until StopAnimationCombineResult resets it.
    /// </summary>
    int aniy = 0;

    /// <summary>
    /// Remembers whether the spin button was showing when the history or rules window opened, so
    /// that closing the window brings back Clear, Double and the spin button.
    /// </summary>
    private bool spinflag = false;
    /// <summary>
    /// Last camera aspect seen by Update. It starts at 0, so the first Update always calls
    /// SetWheelPosition, and later ones call it only when the aspect changes.
    /// </summary>
    private float aspect;
    private int countaspect = 0;
    private int scaling;
    /// <summary>
    /// False while the winning cells blink. HideResult acts only then, so stopBlinkResult never
    /// touches go1, go3 or go5 before showResults has assigned them.
    /// </summary>
    private bool isResultHigh = true;
    // Use this for initialization
    protected override void Start()
    {
        // Asks for a full-screen window at the current resolution. Any exception is ignored so the
        // rest of the setup still runs.
        try
        {
            //Changing resolution to fit full screen
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (Exception)
        {
        }
        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();

        bingoAtlas = otherScript.GetComponent<BingoAtlas>();

        m_gResultAnimation.SetActive(false);
        m_gResultAnimBonus.SetActive(false);
        // Cap on the sum of all bets on the table. checkValidness, CheckForOverrideBet,
        // AddSFSBetObject and DoubleBet all check against it.
        maxTotalBetLimit = 300000;
        // The balance label is filled a moment later by the GetBalance coroutine, not during Start
        // itself.
        StartCoroutine(GetBalance());
        results = (TripleResults)FindObjectOfType(typeof(TripleResults));
        changeBetPos = (ChangeBetPositions)FindObjectOfType(typeof(ChangeBetPositions));
        // All extension responses from the server go to OnGameMoveResponse from here on, until
        // reset removes the listener when the player leaves through LevelSelect.
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        // Tag lookups: m_gDisableClick feeds EnableClick and DisableClick, and the three result
        // arrays are matched by name in showResults and highlightTriple.
        m_gDisableClick = GameObject.FindGameObjectsWithTag("Disable");
        m_gBetRegion = GameObject.FindGameObjectsWithTag("BetRegion");
        m_gHistory = GameObject.Find("HistoryWindow");
        m_gHistory.SetActive(false);
        wheelResultHigh.SetActive(false);
        m_gOuterResult = GameObject.FindGameObjectsWithTag("OuterResult");
        m_gInnerResult = GameObject.FindGameObjectsWithTag("InnerResult");
        m_gStraightResult = GameObject.FindGameObjectsWithTag("StraightResult");
        // The auto-play toggle is found by name. Its isOn state drives auto spins in
        // CheckIfWheelHasStop, sendAutoPlayBets, Rebet and sendBetsInfo, and its change listener
        // only calls the empty ToggleValueChanged.
        try
        {
            m_Toggle = GameObject.Find("Toggle").GetComponent<Toggle>();
            m_Toggle.onValueChanged.AddListener((bool a) =>
            {
                ToggleValueChanged(m_Toggle);
            });
        }
        catch (Exception) { }
        // Auto-play starts switched off, with the default count of 10 shown.
        m_Toggle.isOn = false;
        autospinvalue.text = noofautospins + "";

        allBets = new SFSArray();
        allBetsInfo = new List<betInfo>();

        IsPlacingBet = false;
        stopBlinkSpinButton();
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        stopButton.SetActive(false);

        GetComponent<AudioSource>().clip = clipSound;
        playerIDLabel.text = networkManager.userID;
        setFinalResultbg(false);
        m_gRulesWindow.SetActive(false);
        // Claims ownership of "MR" replies for this instance.
        HashId = this.GetHashCode();
        RefreshButton.SetActive(false);
        StartCoroutine("stopBlinkRebetButton");
        doublerdbg.SetActive(false);
        triplerdbg.SetActive(false);
        try
        {
            AlertLabel = GameObject.Find("AlertMsg");
        }
        catch (Exception) { }
        hideAlertBox();
        // Runs last, after the Inspector arrays are in place, so the static collider lists match
        // this scene.
        addColliders();
    }

    /// <summary>
    /// Shows or hides the three backgrounds behind the history result labels. They are hidden at
    /// start and shown by showResults.
    /// </summary>
    void setFinalResultbg(bool flag)
    {
        resultbg.gameObject.SetActive(flag);
        resultbg1.gameObject.SetActive(flag);
        resultbg2.gameObject.SetActive(flag);

    }

    /// <summary>
    /// Rebuilds both static lists with one entry per rect, taken from GetComponentInChildren. A
    /// rect with no collider under it adds a null entry.
    /// </summary>
    private void addColliders()
    {
        doubleColliders = new List<Collider>();
        tripleColliders = new List<Collider>();

        foreach (RectTransform t in sample)
        {
            doubleColliders.Add(t.GetComponentInChildren<Collider>());
        }
        foreach (RectTransform t in tripleBets)
        {
            tripleColliders.Add(t.GetComponentInChildren<Collider>());
        }
    }

    /// <summary>
    /// Linear search of the double-bet colliders for an exact name match. Returns the first match,
    /// or null when none matches.
    /// </summary>
    public Collider getColliderByName(string name)
    {
        bool flag = false;
        Collider col = null;
        for (int i = 0; i < doubleColliders.Count && !flag; i++)
        {
            if (name.Equals(doubleColliders[i].name))
            {
                col = doubleColliders[i];
                flag = true;
            }
        }
        return col;
    }

    /// <summary>
    /// Same search as getColliderByName, but over the triple-bet colliders.
    /// </summary>
    public Collider getTripleColByName(string name)
    {
        bool flag = false;
        Collider col = null;
        for (int i = 0; i < tripleColliders.Count && !flag; i++)
        {
            if (name.Equals(tripleColliders[i].name))
            {
                col = tripleColliders[i];
                flag = true;
            }
        }
        return col;
    }

    public double getDBalance()
    {
        return dBalance;
    }

    /// <summary>
    /// After a 0.01 s wait, reads DRealChips from the network manager, splits it into whole and
    /// fractional parts and prints it with the "{0:00.00}" format, so a balance of 7.5 shows as
    /// "07.50".
    /// </summary>
    IEnumerator GetBalance()
    {
        float time = 0;
        yield return new WaitForSeconds(.01f);
        time += Time.deltaTime;
        double_dBalance = networkManager.DRealChips;
        dBalance = (int)double_dBalance;
        fractdBalance = double_dBalance - dBalance;

        balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
    }

    void ToggleValueChanged(Toggle change)
    {

    }

    /// <summary>
    /// Leaves the room, asks the server for "getchips", and then detaches the response listener so
    /// this object stops handling replies.
    /// </summary>
    public void LevelSelect()
    {
        sfxServer.Send(new LeaveRoomRequest());
        sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
        reset();
    }

    void reset()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    public void StartRotation(int outter, int inner1, int inner0)
    {
    }

    /// <summary>
    /// Loops the spin sound and turns the three wheel transforms each frame, the middle one the
    /// opposite way. With a StopSpeed of 3, for example, the loop lasts (15 - 3) / 4 = 3 seconds.
    /// It then starts the three rotation coroutines by name and sets StopRotation.
    /// </summary>
    IEnumerator RotateWheel()
    {
        GetComponent<AudioSource>().clip = SpinSounds;
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = true;

        Speed = 15;
        StopRotation = false;
        while (Speed >= StopSpeed)
        {
            Speed -= Time.deltaTime * 4;
            m_gOuterWheel.Rotate(Vector3.up, Speed);
            m_gInner1Wheel.Rotate(-Vector3.up, Speed);
            m_gInner0Wheel.Rotate(Vector3.up, Speed);
            yield return null;
        }
        StartCoroutine("OuterWheelRotation");
        StartCoroutine("Inner1WheelRotation");
        StartCoroutine("Inner0WheelRotation");
        StopRotation = true;
    }

    /// <summary>
    /// Stops the result blink only when one is running, and marks the result as hidden, so a second
    /// call does nothing.
    /// </summary>
    public void HideResult()
    {
        if (!isResultHigh)
        {
            stopBlinkResult();
            isResultHigh = true;
        }
    }

    /// <summary>
    /// Shows a finished hand. It records the hand ID, shows the combined number, writes a history
    /// row, applies the new balance, refreshes the result labels and highlights, and then either
    /// schedules the next auto spin or resets the auto-spin controls. The steps that read
    /// wheel1result through wheel3result, m_sHandID and winAmt must run before those fields are
    /// emptied near the end.
    /// </summary>
    public override void CheckIfWheelHasStop()
    {
        // A hand ID already in handslist is ignored. The "-----" placeholder is never stored, so a
        // hand without an ID is always shown.
        if (!handslist.Contains(m_sHandID.Trim()))
        {
            if (m_sHandID.Trim() != "-----")
                handslist.AddFirst(m_sHandID.Trim());
            numWheelStopMoving++;
            int numberOfWheel = 0;
            if (numWheelStopMoving >= numberOfWheel)
            {
                numWheelStopMoving = 0;

                AnimationCombineResult();

                // winAmt is rounded to two decimals for the labels and history; "40.256", for
                // example, becomes "40.26".
                double tempBalance = double.Parse(winAmt.Trim());
                winAmt = Math.Round(tempBalance, 2) + "";
                m_sWon = winAmt;

                // The ball position is the three wheel digits joined; results 3, 4 and 7 give
                // "347".
                m_sBallPos = wheel1result + wheel2result + wheel3result;

                winLabel.text = winAmt + "";
                bonus = "0";

                // HistoryContent reads m_sBallPos, m_sWon, totalBet and m_sHandID, so it must run
                // before m_sHandID is emptied below.
                HistoryContent();

                // Normally the balance becomes the one in the reply. If a refresh arrived during
                // the spin, the refreshed balance wins instead, and the refresh state is cleared.
                if (!isRefreshChips)
                {
                    double_dBalance = arrivedBalance;
                    dBalance = (int)double_dBalance;
                    fractdBalance = double_dBalance - dBalance;
                }
                else
                {
                    double_dBalance = tempDBalance;
                    dBalance = (int)double_dBalance;
                    fractdBalance = double_dBalance - dBalance;
                    tempDBalance = 0;
                    isRefreshChips = false;
                }
                // showResults needs the three wheel results, which are emptied a few lines below.
                showResults();
                resultlabel.text = wheel1result + wheel2result + wheel3result;
                startBlinkLabel(resultlabel);
                balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance) + "";
                ButtonHistory.interactable = true;
                ButtonRules.interactable = true;

                hid.text = m_sHandID + "";
                m_sHandID = "";
                winAmt = "";
                wheel1result = "";
                wheel2result = "";
                wheel3result = "";
                startBlinkResultFrame();

                // With auto-play on, autowaittime blocks manual betting during the pause and
                // startautoplay runs the next round. Otherwise the count goes back to 10 if it ran
                // out, and the stop button is hidden.
                if (m_Toggle.isOn)
                {
                    autowaittime = true;
                    stopButton.SetActive(true);
                    StartCoroutine(startautoplay());
                }
                else
                {
                    if(noofautospins == 0)
                    {
                        noofautospins = 10;
                        autospinvalue.text = noofautospins.ToString() + "";
                        stopButton.SetActive(false);
                    }
                    else
                        stopButton.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Fills the result animation with the combined number once per result; aniy stays 1 until
    /// StopAnimationCombineResult resets it.
    /// </summary>
    void AnimationCombineResult()
    {
        if (aniy == 0)
        {
            CombineResult = wheel1result + wheel2result + wheel3result;
            m_gResultAnimation.SetActive(true);
            if (m_gResultAnimation.activeSelf)
            {
                TextResult.text = CombineResult;
            }
            aniy = 1;
        }
    }

    void StopAnimationCombineResult()
    {
        m_gResultAnimation.SetActive(false);
        TextResult.text = "";
        CombineResult = "";
        aniy = 0;
    }

    /// <summary>
    /// Waits four seconds, then sendAutoPlayBets decides whether another auto spin follows.
    /// </summary>
    IEnumerator startautoplay()
    {
        yield return new WaitForSeconds(4f);
        sendAutoPlayBets();
    }

    /// <summary>
    /// While auto-play is on and spins remain, it clears the wait flag and calls Rebet with
    /// isrebetforauto set, so Rebet charges the table bets and sends the spin itself. Otherwise it
    /// ends auto-play, resetting the count to 10 and switching the toggle off if the spins ran out.
    /// </summary>
    void sendAutoPlayBets(){
        if(m_Toggle.isOn && noofautospins > 0)
        {
            autowaittime = false;
            isrebetforauto = true;
            Rebet();
        }
        else
        {
            if(noofautospins == 0)
            {
                noofautospins = 10;
                autospinvalue.text = noofautospins.ToString()+ "";
                m_Toggle.isOn = false;
                stopButton.SetActive(false);
            }
           
            autowaittime = false;
            setIsAutoPlay(false);
            isrebetforauto = false;
            stopButton.SetActive(false);
        }
    } 

    /// <summary>
    /// Switching the toggle off makes the next sendAutoPlayBets take its stop branch, so a pending
    /// auto spin does not start.
    /// </summary>
    public void stopAutoSpin()
    {
        m_Toggle.isOn = false;
        stopButton.SetActive(false);
    }

    /// <summary>
    /// Pushes the new result into the three history lists and prints up to eight of the newest,
    /// switches the betting board to the result's hundred, highlights and blinks the winning cells,
    /// plays the win or try sound, unlocks the table and offers Rebet.
    /// </summary>
    void showResults()
    {
        // For results 3, 4 and 7 the lists get "347", "47 " and "7  ".
        pr.AddFirst(wheel1result + wheel2result + wheel3result);
        pr1.AddFirst(wheel2result + wheel3result + " ");
        pr2.AddFirst(wheel3result + "  ");

        OuterResultLabel.text = "";
        Inner1ResultLabel.text = "";
        Inner2ResultLabel.text = "";

        // toShow is capped at the list size, so a history of three prints three entries.
        int toShow = 8, Size = pr.Count;
        bool flag = true;

        LinkedList<String>.Enumerator it = pr.GetEnumerator();
        LinkedList<String>.Enumerator it1 = pr1.GetEnumerator();
        LinkedList<String>.Enumerator it2 = pr2.GetEnumerator();

        if (Size < toShow)
        {
            toShow = Size;
        }
        for (int i = 0; i < toShow && flag != false; i++)
        {
            if (!it.MoveNext())
            {
                flag = false;
            }
            if (!it1.MoveNext())
            {
                flag = false;
            }
            if (!it2.MoveNext())
            {
                flag = false;
            }
            OuterResultLabel.text = OuterResultLabel.text + " " + it.Current;
            Inner1ResultLabel.text = Inner1ResultLabel.text + "  " + it1.Current;
            Inner2ResultLabel.text = Inner2ResultLabel.text + "   " + it2.Current;
        }
        setFinalResultbg(true);
        // The combined result is cut down to its hundred: "347" gives 300 and
        // BetNumbersRange(300), while anything below 100, or text that does not parse
        // (convertToInt gives 0), resets the board with InitialBetsRange(0).
        int pos = convertToInt(wheel1result +wheel2result+wheel3result);
        pos = (pos / 100) * 100;
        if (pos == 0)
            changeBetPos.InitialBetsRange(0);
        else
            changeBetPos.BetNumbersRange(pos);

        // Cells are matched by name: the outer cell is the last two digits ("47"), the inner cell
        // is "inner" plus the last digit ("inner7") and the straight cell is "str" plus the last
        // two digits ("str47"). Each match is found again by GameObject.Find, tinted and set
        // blinking.
        highlightTriple();
        foreach (GameObject t in m_gInnerResult)
        {
            if (t.name == "inner" + wheel3result.Trim())
            {
                go3 = GameObject.Find(t.name);
                go3.GetComponent<Image>().color = new Color(0, 0.9f, 0.12f, 0.7f);
                ShowCombineResultgo3();
            }
        }
        foreach (GameObject t in m_gStraightResult)
        {
            if (t.name == "str" + (wheel2result + wheel3result).Trim())
            {
                go5 = GameObject.Find(t.name);
                go5.GetComponent<Image>().color = new Color(0, 0.9f, 0.12f, 0.7f);
                ShowCombineResultgo5();
            }
        }
        if (tempval > 0)
        {
            GetComponent<AudioSource>().clip = winSound;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().clip = trySound;
            GetComponent<AudioSource>().Play();
        }
        // The blink is now running, so HideResult will stop it. Clearing both rotation flags
        // reopens the table, and bIsRebetNSpinOn blocks new chips until the player rebets or
        // clears.
        isResultHigh = false;
        bIsWheelRotating = false;
        isWheelRotating = false;

        rebetButton.SetActive(true);
        StartCoroutine("blinkRebetButton");
        bIsRebetNSpinOn = true;
        ShowTweenLabel("Please click on Rebet");
    }

    /// <summary>
    /// Tints and blinks the outer result cell whose name equals the last two result digits.
    /// </summary>
    void highlightTriple()
    {
        foreach (GameObject t in m_gOuterResult)
        {
            if (t.name == (wheel2result + wheel3result).Trim())
            {
                go1 = GameObject.Find(t.name);
                go1.GetComponent<Image>().color = new Color(0, 0.9f, 0.12f, 0.7f);
                ShowCombineResultgo1();
            }
        }
    }

    /// <summary>
    /// Stop numbers for the three wheels, taken from the server reply.
    /// </summary>
    public void DestFinalWheelPosition(int r1Pos, int r2Pos, int r3Pos)
    {
        baseWheel1.NumberToStop = r1Pos;
        baseWheel2.NumberToStop = r2Pos;
        baseWheel3.NumberToStop = r3Pos;
    }

    /// <summary>
    /// Starts all three wheels and marks the table as busy. The bet total is kept in prevBetTotal
    /// for a later rebet check, and bIsnewBet becomes false because the bets left on the table have
    /// not yet been charged for the next round.
    /// </summary>
    public override void StartWheelRotation()
    {
        bIsWheelRotating = true;
        isWheelRotating = true;
        baseWheel1.StartRotating();
        baseWheel2.StartRotating();
        baseWheel3.StartRotating();
        prevBetTotal = totalBet;
        bIsnewBet = false;
    }

    /// <summary>
    /// Refused while the wheels turn or while a refresh waits to be accepted; otherwise the whole
    /// table is cleared.
    /// </summary>
    public void ClearAllBet()
    {
        if (isWheelRotating)
        {
            ShowTweenLabel("Please wait");
            return;
        }
        else if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (!bIsWheelRotating)
        {
            ClearAllBetOnTable();
        }
    }

    /// <summary>
    /// Charges the bets still on the table for a new round; a balance of 100 with totalBet 30, for
    /// example, leaves 70. It then resets the result display and the buttons, and for auto-play
    /// sends the spin at once. If the balance is short, it clears the table, turns auto-play off
    /// and stops there.
    /// </summary>
    public void Rebet()
    {
        if (autowaittime)
            return;
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (!bIsWheelRotating)
        {
            // Passing this check means the bets are charged here, so bIsnewBet becomes true and
            // bIsRebetNSpinOn false. sendBetsInfo then does not charge them a second time.
            if (dBalance - totalBet >= 0)
            {
                dBalance -= totalBet;
                balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance) + "";

                bIsnewBet = true;
                bIsRebetNSpinOn = false;
                stopBlinkRebetButton();
                rebetButton.SetActive(false);
                clearButton.SetActive(true);
                doubleButton.SetActive(true);
                doublerdbg.SetActive(false);
                triplerdbg.SetActive(false);
                spinBlinkRefresh();
                winLabel.text = "";
                bonusLabel.text = "";
            }
            else
            {
                ShowTweenLabel("Insufficient Balance");
                stopBlinkRebetButton();
                rebetButton.SetActive(false);
               
                // ClearAllBet refunds nothing here, since the bets from the last spin were never
                // charged (bIsnewBet is still false).
                ClearAllBet();
                hid.text = "";
                stopBlinkLabel(resultlabel);
                resultlabel.text = "";
                isrebetforauto = false;
                if(m_Toggle.isOn)
                {
                    m_Toggle.isOn = false;
                }
                HideResult();
                stopBlinkResultFrame();
                StopAnimationCombineResult();
                return;
            }

            hid.text = "";
            // Only the auto-play path sends the spin from Rebet. A manual rebet waits for the
            // player to press spin.
            if (isrebetforauto)
            {
                sendBetsInfo();
                isrebetforauto = false;
            }
            stopBlinkLabel(resultlabel);
            resultlabel.text = "";
            stopBlinkResultFrame();
            doublerdbg.SetActive(false);
            triplerdbg.SetActive(false);

            HideResult();
           
            StopAnimationCombineResult();
        }
    }

    /// <summary>
    /// Doubles every bet on the table. It first checks the wait and refresh flags, the table cap,
    /// each bet's own limit and the balance, and charges the table bets first if they are still
    /// uncharged after a spin. Each bet is charged one at a time, so a shortfall part-way stops the
    /// loop with the earlier bets already doubled.
    /// </summary>
    public void DoubleBet()
    {
        if (autowaittime)
            return;
        if (isWheelRotating)
        {
            ShowTweenLabel("Please wait");
            return;
        }
        else if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        // Doubling must stay below the table cap: a totalBet of 150000 against a cap of 300000 is
        // refused.
        if (totalBet + totalBet >= maxTotalBetLimit)
        {
            ShowTweenLabel("Spot play Reached MaxBet " );
            return;
        }
        else if (isAnyBetReachedMaxBet())
        {
            ShowTweenLabel("Spot play is exceeding maximum play amount  " + betLimit + " for Board Bets");
            return;
        }
        betLimit = 0;
        if (totalBet > dBalance)
        {
            ShowTweenLabel("Insufficient Balance!");
            return;
        }
        if (!bIsWheelRotating)
        {
            if ((dBalance - totalBet) >= 0)
            {
                if ((dBalance - totalBet) >= 0)
                {
                    // After a spin the bets on the table are uncharged, so their total is taken
                    // before doubling.
                    if (!bIsnewBet)
                        dBalance -= totalBet;
                }
                bIsnewBet = true;
                bIsRebetNSpinOn = false;
                SFSObject sendObj = new SFSObject();
                for (int i = 0; i < allBets.Size(); i++)
                {
                    sendObj = (SFSObject)allBets.GetSFSObject(i);
                    double d = sendObj.GetDouble(betAmount);
                    if (totalBet >= maxTotalBetLimit)
                    {
                        return;
                    }
                    else
                    {
                        betInfo chipInfo = getAllBetsInfoByPosAndType(sendObj.GetUtfString(betPosition), sendObj.GetInt(betType));
                        if (chipInfo.range != -999)
                        {
                            if (d == chipInfo.maxBet)
                            {
                                ShowTweenLabel("Max Bet Limit Reached!");
                            }
                            else
                            {
                                double oldChipValue = d, newChipValue = 0;
                                // A bet that would reach its limit is only topped up to it. A bet
                                // of 60 with maxBet 100 gets 40 more and becomes 100, while a bet
                                // of 30 gets 30 more and becomes 60.
                                if (d + d >= chipInfo.maxBet)
                                {
                                    oldChipValue = chipInfo.maxBet - d;
                                    if (dBalance - oldChipValue < 0)
                                    {
                                        return;
                                    }
                                    totalBet += oldChipValue;
                                    d = chipInfo.maxBet;
                                    dBalance -= oldChipValue;
                                    newChipValue = oldChipValue;
                                    balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
                                }
                                else
                                {
                                    if (dBalance - d < 0)
                                    {
                                        return;
                                    }
                                    totalBet += d;
                                    dBalance -= d;
                                    newChipValue = d;
                                    balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance) + "";
                                    d += d;
                                }
                                // If the table total now passes the cap, the added amount and the
                                // bet are cut back so totalBet ends exactly at the cap.
                                if (totalBet > maxTotalBetLimit)
                                {
                                    newChipValue = d - (maxTotalBetLimit - (totalBet - d));
                                    d = maxTotalBetLimit - (totalBet - d);
                                    totalBet = maxTotalBetLimit;
                                }
                                totalBetLabel.text = "" + totalBet;
                                // The chip shows the running amount for its spot; it grows by the
                                // amount added, and its sprite is chosen for the new total.
                                double chipamt = double.Parse(chipInfo.chipsPlaced.GetComponentInChildren<Text>().text);
                                chipamt += newChipValue;
                                chipInfo.chipsPlaced.GetComponentInChildren<Text>().text = "" + chipamt;
                                chipInfo.chipsPlaced.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(chipamt));
                                ((SFSObject)allBets.GetSFSObject(i)).PutDouble(betAmount, d);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops at the first bet whose doubled amount would pass its stored "maxbetlimit" and records
    /// that limit in betLimit; a bet of 60 with limit 100 gives 120 &gt; 100 and returns true.
    /// </summary>
    public bool isAnyBetReachedMaxBet()
    {
        bool flag = false;
        SFSObject sendObj = new SFSObject();
        for (int j = 0; j < allBets.Size() && !flag; j++)
        {
            sendObj = (SFSObject)allBets.GetSFSObject(j);
            double d = sendObj.GetDouble(betAmount);
            double t = (0 + sendObj.GetInt(maxbetlimit));
            if ((d + d) > t)
            {
                flag = true;
                betLimit = t;
            }
        }
        return flag;
    }

    /// <summary>
    /// Shows the message in the alert box, which hides itself after 1.5 seconds.
    /// </summary>
    public void ShowTweenLabel(string label)
    {
		showAlertBox (label,1);
    }

    /// <summary>
    /// Returns the amount on the chip for a region. Types 6 and above are looked up within the
    /// current triple range. Any failure, such as no chip or an unreadable label, returns 0.
    /// </summary>
    public double getValueChipValueOnThisRegion(int _betType, ref Collider _betCollider)
    {
        try
        {
            betInfo chipInfo;
            if (_betType >= 6)
            {
                chipInfo = getAllBetsInfoByColName(_betCollider.name, ChangeBetPositions.tripleRange, _betType);
            }
            else
            {
                chipInfo = getAllBetsInfoByColName(_betCollider.name, -1, _betType);
            }

            double d = double.Parse(chipInfo.chipsPlaced.GetComponentInChildren<Text>().text);
            return d;
        }
        catch (Exception)
        {
            Debug.Log("No chips placed on this region");
            return 0;
        }
    }

    /// <summary>
    /// Group placements are skipped entirely while maxBetCheckFlag is set.
    /// </summary>
    public void AddSFSBetObjectGroup(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {
        if (!maxBetCheckFlag)
        {
            AddSFSBetObject(_betType, _betPos, _betPosition, ref _betCollider, _minBet, _maxBet);
        }
    }

    /// <summary>
    /// Places the selected chip on a region. It trims the chip to the spot's cap, validates the
    /// total and balance, charges uncharged bets from the last spin, and then either adds to an
    /// existing payload entry (CheckForOverrideBet) or creates a new payload entry and chip record.
    /// It returns early, with a message, whenever a limit or the balance stops the bet.
    /// </summary>
    public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
    {
        // Local copy of the chip value, so the spot cap below can shrink this placement without
        // changing the selected chip.
        double betAmt_ = betAmt;
        if (autowaittime)
            return;
        if (bIsRebetNSpinOn)
        {
            ShowTweenLabel("Please Click on Repeat button");
            return;
        }

        // Triple-board positions are moved into the current hundred, for example "47" with
        // tripleRange 300 becomes "347".
        if (_betType >= 6)
            _betPos = getBetPosition(_betType, _betPos);
        try
        {
            betInfo colInfo;
            if (_betType >= 6)
            {
                colInfo = getAllBetsInfoByColName(_betCollider.name, ChangeBetPositions.tripleRange, _betType);
            }
            else
            {
                colInfo = getAllBetsInfoByColName(_betCollider.name, -1, _betType);
            }
            // Caps per spot by type: type 2 allows 10000, other types up to 5 allow 1000, and
            // types 6 and above allow 100. With 80 already on a triple spot, a 50 chip is cut to
            // 20. Any exception here, such as no chip yet, is ignored and the full chip value is
            // kept.
            if (colInfo.range != -999)
            {
                if (_betType <= 5 && _betType != 2)
                {
                    double existingAmt = double.Parse(colInfo.chipsPlaced.GetComponentInChildren<Text>().text);
                    if ((existingAmt + betAmt) > 1000)
                    {
                        betAmt_ = (1000 - existingAmt);
                        if (betAmt_ <= 0)
                        {
                            ShowTweenLabel("Max Bet Limit Reached!");
                            return;
                        }
                    }
                }
                else
                {
                    if (_betType != 2)
                    {
                        double existingAmt = double.Parse(colInfo.chipsPlaced.GetComponentInChildren<Text>().text);
                        if ((existingAmt + betAmt) > 100)
                        {
                            betAmt_ = (100 - existingAmt);  // getting exact amt to satisfy maxBetLimit=100
                            if (betAmt_ <= 0)
                            {
                                ShowTweenLabel("Max Bet Limit Reached!");
                                return;
                            }
                        }
                    }
                    else
                    {
                        double existingAmt = double.Parse(colInfo.chipsPlaced.GetComponentInChildren<Text>().text);
                        if ((existingAmt + betAmt) > 10000)
                        {
                            betAmt_ = (10000 - existingAmt);
                            if (betAmt_ <= 0)
                            {
                                ShowTweenLabel("Max Bet Limit Reached!");
                                return;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        winLabel.text = "";
        bonusLabel.text = "";
        if (checkValidness(_betType, _betPos, _minBet, _maxBet, betAmt_))
        {
            // The first chip after a spin decides what happens to the bets left on the table: if
            // the balance covers prevBetTotal they are kept and charged now, otherwise
            // checkNclearReBet has cleared them.
            if (!bIsnewBet)
            {
                if (checkNclearReBet())
                {
                    totalBet = prevBetTotal;
                    prevBetTotal = 0;
                    dBalance -= totalBet;
                    bIsnewBet = true;
                    bIsRebetNSpinOn = false;
                }
                else
                {
                    prevBetTotal = 0;
                    bIsnewBet = true;
                    bIsRebetNSpinOn = false;
                }
            }
            // An amount above the spot's _maxBet is refused outright.
            double tempAmt = betAmt_;
            if (tempAmt > _maxBet)
            {
                tempAmt = _maxBet;
                ShowTweenLabel("Maximum play amount is " + _maxBet + " Board Bet position");
                return;
            }
            else
            {
                // A chip larger than the balance is cut to the whole balance, but only if the
                // spot's existing total plus the balance still exceeds _minBet.
                if (tempAmt > dBalance)
                {
                    if ((getBetAmtOnPos(_betType, _betPos) + dBalance) > _minBet)
                    {
                        tempAmt = dBalance;
                    }
                    else
                    {
                        ShowTweenLabel("Insufficient balance to play");
                        return;
                    }
                }
            }

            // CheckForOverrideBet returns true when it either added this chip to an existing entry
            // for the same spot or refused it, and false when a new entry is needed.
            if (!CheckForOverrideBet(_betPos, _betType, tempAmt, _maxBet))
            {
                if ((totalBet + tempAmt) > maxTotalBetLimit)
                {
                    ShowTweenLabel("Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip");
                    return;
                }
                else
                {
                    totalBet += tempAmt;
                    if (totalBet > maxTotalBetLimit)
                    {
                        tempAmt = maxTotalBetLimit - ((totalBet) - (tempAmt));
                        totalBet = maxTotalBetLimit;
                        ShowTweenLabel("Max Bet Limit Reached!");
                    }
                    totalBetLabel.text = "" + totalBet;
                    dBalance -= tempAmt;
                    GetComponent<AudioSource>().clip = clipSound;
                    GetComponent<AudioSource>().Play();
                    balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) + "";

                    // When a chip record already exists for this position under a related type,
                    // the existing chip grows and a new record shares it. Otherwise a new chip is
                    // created at the centre of the collider.
                    int betgrpId = haveAllBetsInfoByPosAndType(_betPos, _betType);
                    if (betgrpId != -1)
                    {
                        int tripleRange = -1;
                        if (_betType >= 6)
                            tripleRange = ChangeBetPositions.tripleRange;
                        betInfo chipInfo = getAllBetsInfoByColName(_betCollider.name, tripleRange, _betType, false, false);
                        if (chipInfo.range != -999)
                        {
                            Transform chip = chipInfo.chipsPlaced;
                            Text chipText = chip.GetComponentInChildren<Text>();
                            double chipamt = double.Parse(chipText.text) + tempAmt;
                            chip.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(chipamt));
                            chipText.text = "" + chipamt;
                            if (betgrpId == 6 || betgrpId == 7 || betgrpId == 8)
                                allBetsInfo.Add(new betInfo(chip, _betCollider, _maxBet, "" + tempAmt, _betType, _betPos, ChangeBetPositions.tripleRange));
                            else
                                allBetsInfo.Add(new betInfo(chip, _betCollider, _maxBet, "" + tempAmt, _betType, _betPos));
                        }
                    }
                    else
                    {
                        Transform chip = Instantiate(ChipObj) as Transform;
                        // New chips are parented under the object named "BetRegion".
                        chip.parent = GameObject.Find("BetRegion").transform;
                        chip.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                        chip.position = _betCollider.bounds.center;
                        chip.localEulerAngles = new Vector3(0, 0, 0);
                        _betCollider.GetComponentInChildren<Text>().alignment = TextAnchor.UpperLeft;
                        chip.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(tempAmt));
                        chip.GetComponentInChildren<Text>().text = "" + tempAmt;
                        if (_betType == 6 || _betType == 7 || _betType == 8)
                            allBetsInfo.Add(new betInfo(chip, _betCollider, _maxBet, "" + tempAmt, _betType, _betPos, ChangeBetPositions.tripleRange));
                        else
                            allBetsInfo.Add(new betInfo(chip, _betCollider, _maxBet, "" + tempAmt, _betType, _betPos));
                    }
                    // Payload entry for the server. "rng" carries the triple range for types 6 to
                    // 8 and -1 for all other types.
                    SFSObject sendObj = new SFSObject();
                    sendObj.PutInt(betType, _betType);
                    sendObj.PutUtfString(betPosition, _betPos);
                    sendObj.PutDouble(betAmount, tempAmt);
                    sendObj.PutInt(maxbetlimit, _maxBet);
                    if (_betType == 6 || _betType == 7 || _betType == 8)
                        sendObj.PutInt("rng", ChangeBetPositions.tripleRange);
                    else
                        sendObj.PutInt("rng", -1);
                    allBets.AddSFSObject(sendObj);
                    // The first chip shows Clear and Double and starts the blinking spin button.
                    if (!spinButton.active)
                    {
                        clearButton.SetActive(true);
                        spinBlinkRefresh();
                        doubleButton.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Warns when the selected chip would push this spot past 1000 (types up to 5 other than 2) or
    /// 100 (all other types). It never changes any bet, and any exception is ignored.
    /// </summary>
    public void checkMaxBetConcept(ref Collider _betCollider, string _betPos, int _betType)
    {
        try
        {
            betInfo colInfo;
            if (_betType >= 6)
            {
                colInfo = getAllBetsInfoByColName(_betCollider.name, ChangeBetPositions.tripleRange, _betType);
            }
            else
            {
                colInfo = getAllBetsInfoByColName(_betCollider.name, -1, _betType);
            }
            if (colInfo.range != -999)
            {
                Debug.LogError("betPlaced coll ==>\t " + colInfo.chipsPlaced.GetComponentInChildren<Text>().text);
                if (_betType <= 5 && _betType != 2)
                {
                    if ((double.Parse(colInfo.chipsPlaced.GetComponentInChildren<Text>().text) + betAmt) > 1000)
                    {
                        ShowTweenLabel("Maximum bet will reach at " + _betPos);
                        return;
                    }
                }
                else
                {
                    double existingAmt = double.Parse(colInfo.chipsPlaced.GetComponentInChildren<Text>().text);
                    Debug.Log("existingAmt" + existingAmt.ToString());
                    if ((existingAmt + betAmt) > 100)
                    {
                        ShowTweenLabel("Maximum bet will reach at " + _betPos);
                        return;
                    }
                }
            }
            else
            {
                Debug.Log("range is -999");
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Picks the sprite name of the largest denomination not above the amount: 75 gives "50" and
    /// 1500 gives "1000". Amounts below 2 also give "2".
    /// </summary>
    private string getChipName(double totbet)
    {
        string type = "2";
        if (totbet >= 2 && totbet < 5)
        {
            type = "2";
        }
        else if (totbet >= 5 && totbet < 10)
        {
            type = "5";
        }
        else if (totbet >= 10 && totbet < 20)
        {
            type = "10";
        }
        else if (totbet >= 20 && totbet < 50)
        {
            type = "20";
        }
        else if (totbet >= 50 && totbet < 100)
        {
            type = "50";
        }
        else if (totbet >= 100 && totbet < 500)
        {
            type = "100";
        }
        else if (totbet >= 500 && totbet < 1000)
        {
            type = "500";
        }
        else if (totbet >= 1000)
        {
            type = "1000";
        }
        return type;
    }

    /// <summary>
    /// Both checks always run; when both fail, the balance message is the one left showing.
    /// </summary>
    private bool checkValidness(int bettype, string betpos, int minBet, int maxBet, double betAmt)
    {
        bool flag = true;
        if (totalBet >= maxTotalBetLimit)
        {
            ShowTweenLabel("Max Bet Limit Reached!");
            flag = false;
        }
        if (dBalance <= 0 || betAmt > dBalance)
        {
            ShowTweenLabel("Insufficient Balance To Place Bet");
            flag = false;
        }
        return flag;
    }

    /// <summary>
    /// For types 6, 7 and 8 it adds the current tripleRange when that range is at least 100: "47"
    /// with range 300 gives "347". Text that does not parse counts as 0, so it gives "300".
    /// </summary>
    private string getBetPosition(int bettype, string pos)
    {
        int position = 0;
        try
        {
            int.TryParse(pos, out position);
        }
        catch (Exception)
        {
        }
        if (bettype ==6)
        {
            if (ChangeBetPositions.tripleRange >= 100)
            {
                position += ChangeBetPositions.tripleRange;
            }

        }
        else if (bettype == 7 || bettype == 8)
        {
            if (ChangeBetPositions.tripleRange >= 100)
            {
                position += ChangeBetPositions.tripleRange;
            }
        }
        return position.ToString();
    }

    /// <summary>
    /// TryParse leaves 0 for empty or non-numeric text, so "" gives 0.
    /// </summary>
    private int convertToInt(string pos)
    {
        int position = 0;
        try
        {
            int.TryParse(pos, out position);
        }
        catch (Exception)
        {
            return position;
        }
        return position;
    }

    /// <summary>
    /// Sums every payload entry with exactly this position and type.
    /// </summary>
    private double getBetAmtOnPos(int bettype, string betPos)
    {
        double amt = 0f;
        SFSObject sfsObj = new SFSObject();
        for (int i = 0; i < allBets.Size(); i++)
        {
            sfsObj = (SFSObject)allBets.GetSFSObject(i);
            if (betPos == sfsObj.GetUtfString(betPosition) && bettype == sfsObj.GetInt(betType))
            {
                amt = amt + sfsObj.GetDouble(betAmount);
            }
        }
        return amt;
    }

    /// <summary>
    /// Entries with a zero amount are dropped before merging. They are removed from the highest
    /// index down, so no index still waiting to be removed shifts.
    /// </summary>
    private void removeZeroBets()
    {
        List<string> list = new List<string>();
        for (int i = 0; i < allBets.Size(); i++)
        {
            if (((SFSObject)allBets.GetSFSObject(i)).GetDouble(betAmount) == 0)
            {
                if (!list.Contains(i + ""))
                {
                    list.Add(i + "");
                }
            }
        }
        for (int i = list.Count - 1; i >= 0; i--)
        {
            Debug.Log("removing" + list[i]);
            allBets.RemoveElementAt(int.Parse(list[i]));
        }
    }

    /// <summary>
    /// Looks for a payload entry with the same position and type and, if found, adds the chip to
    /// it: with 40 on a spot whose maxBet is 100, a 50 chip makes 90, while a 100 chip is refused.
    /// It returns true when the chip was merged or refused, and false when no entry matches or the
    /// entry for types 7 and 8 belongs to another triple range.
    /// </summary>
    private bool CheckForOverrideBet(string _betPos, int _betType, double amt, int _maxBet)
    {

        double amt1 = 0;
        individualMaxFlag = false;
        totalMaxFlag = false;
        double tempTotalBet = totalBet;
        double holdAmount = 0;
        SFSObject allBetInfo = new SFSObject();

        // Zero-amount entries are dropped before the search, so a spot emptied by a removal gets a
        // fresh entry.
        removeZeroBets();
        for (int i = 0; i < allBets.Size(); i++)
        {
            holdAmount = 0;
            allBetInfo = (SFSObject)allBets.GetSFSObject(i);
            if (_betPos == allBetInfo.GetUtfString(betPosition) && _betType == allBetInfo.GetInt(betType))
            {
                if ((_betType == 7 || _betType == 8) && allBetInfo.GetInt("rng") != ChangeBetPositions.tripleRange)
                {
                    return false;
                }
                if (allBetInfo.GetDouble(betAmount) == _maxBet)
                {
                    ShowTweenLabel("Max Bet Limit Reached!");
                    return true;
                }
                double tempamt = amt;
                holdAmount = allBetInfo.GetDouble(betAmount);
                amt += allBetInfo.GetDouble(betAmount);
                // Refused when the chip would push the table total past the cap, or the spot past
                // the cap or its own _maxBet.
                if ((tempamt + tempTotalBet) > maxTotalBetLimit)
                {
                    ShowTweenLabel("Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }
                if (amt > maxTotalBetLimit)
                {
                    ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }
                if (amt > _maxBet)
                {
                    ShowTweenLabel("Will Reach Max Bet Limit With This Chip, So Try With Another Chip!");
                    return true;
                }

                tempTotalBet += tempamt;
                if (tempTotalBet > maxTotalBetLimit)
                {
                    if (!individualMaxFlag)
                    {
                        amt1 = _maxBet - totalBet;
                        amt = amt1 + holdAmount;
                    }
                    ShowTweenLabel("amt" + amt + "TempAmt" + tempamt + "totalBet" + totalBet + "holdAmount" + holdAmount);
                    totalBet = maxTotalBetLimit;
                    totalMaxFlag = true;
                }
                else
                {
                    totalBet = tempTotalBet;
                }

                if (individualMaxFlag)
                {
                    dBalance -= tempamt;
                }
                else if (totalMaxFlag)
                {
                    dBalance -= amt1;
                }
                else
                {
                    dBalance -= tempamt;
                }


                balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
                totalBetLabel.text = "" + totalBet;

                // The chip is found by the full position, which already includes the range offset,
                // so colData is true.
                if (haveAllBetsInfoByPosAndType(_betPos, _betType) != -1)
                {
                    int tripleRange = -1;
                    if (_betType >= 6)
                        tripleRange = ChangeBetPositions.tripleRange;
                    betInfo chipInfo = getAllBetsInfoByColName(_betPos, tripleRange, _betType, false, true);
                    if (chipInfo.range != -999)
                    {
                        Transform chip = chipInfo.chipsPlaced;
                        Text chipText = chip.GetComponentInChildren<Text>();
                        double chipamt = double.Parse(chipText.text) + tempamt;
                        chip.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(chipamt));
                        chipText.text = "" + chipamt;
                    }
                }
                else
                {
                    betInfo chipInfo = getAllBetsInfoByPosAndType(_betPos, _betType);
                    if (chipInfo.range != -999)
                    {
                        Transform chip = chipInfo.chipsPlaced;
                        try
                        {

                            Debug.Log("else bet amt :" + amt);
                            chip.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(amt));
                            chip.GetComponentInChildren<Text>().text = "" + amt;
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    }
                }
                // The payload entry now holds the summed amount for the spot.
                allBets.GetSFSObject(i).PutDouble(betAmount, amt);
                GetComponent<AudioSource>().clip = clipSound;
                GetComponent<AudioSource>().Play();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the bet type of the first chip record at this position that counts as the same spot,
    /// or -1. Types 3, 4 and 5 count as the same spot, type 2 matches only type 2, and types 6 and
    /// above match only records of type 6 or more in the current triple range.
    /// </summary>
    public int haveAllBetsInfoByPosAndType(string betpos, int bettype)
    {
        int i = -1;
        int range = -1;
        if (bettype >= 6)
        {
            range = ChangeBetPositions.tripleRange;
        }
        betInfo ainfo = new betInfo();
        for (int j = 0; j < allBetsInfo.Count && i == -1; j++)
        {
            ainfo = allBetsInfo[j];
            if (ainfo.betpos == betpos)
            {
                if (range == -1)
                {
                    if (bettype != 2 && (ainfo.bettype == 3 || ainfo.bettype == 4 || ainfo.bettype == 5))
                    {
                        i = ainfo.bettype;
                    }
                    if (bettype == 2 && ainfo.bettype == 2)
                    {
                        i = ainfo.bettype;
                    }
                }
                else
                {
                    if (ainfo.bettype == 3 || ainfo.bettype == 4 || ainfo.bettype == 5)
                    {
                        if (bettype != 2 && bettype < 6)
                        {
                            i = ainfo.bettype;
                        }
                    }
                    else if (bettype == 2 && ainfo.bettype == 2)
                    {
                        i = ainfo.bettype;
                    }
                    else if (range == ainfo.range && ainfo.bettype >= 6)
                    {
                        i = ainfo.bettype;
                    }
                }
            }
        }
        return i;
    }


    /// <summary>
    /// Finds a chip record by collider name. Without a range, a type 2 record matches only a type 2
    /// request, and any other record of type up to 5 matches any request. With a range, only
    /// records in that range match. The first match wins, and a default betInfo is returned when
    /// none matches.
    /// </summary>
    public betInfo getAllBetsInfoByColName(string colname, int range, int actualBetType)
    {
        bool flag = false;
        betInfo info = new betInfo(-999);
        for (int j = 0; j < allBetsInfo.Count && flag == false; j++)
        {
            info = allBetsInfo[j];
            string name = info.betCollider.name;
            if (name.Equals(colname.Trim()))
            {

                if (range == -1)
                {

                    if (info.bettype == 2)
                    {
                        if (actualBetType == info.bettype)
                        {
                            flag = true;
                        }
                    }
                    else if (info.bettype <= 5)
                    {
                        flag = true;
                    }
                }
                else
                {
                    if (range == info.range)
                    {
                        flag = true;
                    }
                }
            }
        }
        if (!flag)
        {
            info = new betInfo();
        }
        return info;
    }

    /// <summary>
    /// Finds a chip record by collider name for types that share positions across triple ranges.
    /// The name must parse as an integer. For types 6 and above without colData, the range is added
    /// to the name ("47" with 300 becomes "347"), and the collider names of those records are
    /// shifted the same way before comparing. The type rules match haveAllBetsInfoByPosAndType.
    /// </summary>
    public betInfo getAllBetsInfoByColName(string colname, int range, int actualbettype, bool fromRemove, bool colData)
    {
        bool flag = false;
        betInfo info = new betInfo(-999);
        int n = int.Parse(colname);
        if (actualbettype < 6)
        {
            range = -1;
        }
        else
        {
            if (actualbettype >= 6 && !colData)
            {
                n = range + n;
                colname = "" + n;
            }
        }
        for (int j = 0; j < allBetsInfo.Count && flag == false; j++)
        {
            info = allBetsInfo[j];
            string name = info.betCollider.name;
            // Triple-board colliders are named by their position within the hundred, so the range
            // is added before comparing with a full position.
            if (range != -1 && info.bettype >= 6)
            {
                if (!fromRemove)
                    name = (int.Parse(info.betCollider.name) + range).ToString();
                else
                {
                    if (info.bettype >= 6)
                        name = (int.Parse(info.betCollider.name) + range).ToString();
                }

            }
            if (name.Equals(colname.Trim()))
            {
                if (range == -1)
                {
                    if (actualbettype != 2)
                    {
                        if (info.bettype == 3 || info.bettype == 4 || info.bettype == 5)
                        {
                            flag = true;
                            continue;
                        }
                    }
                    if (actualbettype == 2 && info.bettype == 2)
                    {
                        flag = true;
                    }
                }

                else
                {
                    if (info.bettype == 3 || info.bettype == 4 || info.bettype == 5)
                    {
                        if (actualbettype != 2 && actualbettype < 6)
                        {
                            flag = true;
                        }
                    }
                    else if (actualbettype == 2 && info.bettype == 2)
                    {
                        flag = true;
                    }
                    else if (range == info.range && info.bettype >= 6)
                    {
                        flag = true;
                    }
                }
            }
        }
        if (!flag)
        {
            info = new betInfo(-999);
        }
        return info;
    }

    /// <summary>
    /// Exact position-and-type lookup; the first match is returned, or betInfo(-999) when none
    /// matches, which callers test through range.
    /// </summary>
    public betInfo getAllBetsInfoByPosAndType(string betpos, int bettype)
    {
        bool flag = false;
        betInfo info = new betInfo(-999);
        info.range = -100;
        for (int j = 0; j < allBetsInfo.Count && flag == false; j++)
        {
            info = allBetsInfo[j];
            if (info.betpos == betpos && info.bettype == bettype)
            {
                flag = true;
            }
        }
        if (!flag)
        {
            info = new betInfo(-999);
        }
        return info;
    }

    /// <summary>
    /// Same match as getAllBetsInfoByPosAndType, but returns the list index, or -1 when none
    /// matches.
    /// </summary>
    public int getAllBetsInfoIndexByPosAndType(string betpos, int bettype)
    {
        int x = -1;
        betInfo info = new betInfo(-999);
        for (int j = 0; j < allBetsInfo.Count && x == -1; j++)
        {
            info = allBetsInfo[j];
            if (info.betpos == betpos && info.bettype == bettype)
            {
                x = j;
            }
        }
        return x;
    }

    /// <summary>
    /// Handles only "MR" and "refreshChips" replies. "MR" is used only in the "TripleWheel" scene
    /// and only by the owning instance. It starts the wheels, sets their stop numbers, stores the
    /// win, balance and hand ID, and leaves the display to CheckIfWheelHasStop. "refreshChips"
    /// either saves the balance for after the spin or queues a refresh amount for the player to
    /// accept.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string serverPacket = (string)evt.Params["cmd"];
        var data = (ISFSObject)evt.Params["params"];
        if (!serverPacket.Equals("MR"))
        {
            if (!serverPacket.Equals("refreshChips"))
                return;
        }
        if (serverPacket.Equals("MR") && Application.loadedLevelName == loadLevelLabel && GetHashCode() == HashId)
        {//Checking the ownership
            try
            {
                comment = data.GetUtfString("comment");
                comment = "0";
            }
            catch (Exception ex)
            {
                Debug.Log("Exception while getting comment in response" + ex.Message);
                checkNetWork1();
            }

            // 111 is kept when the results can't be read. The locals are named crosswise, but the
            // net mapping is straight: the server's "wheel1result" goes to baseWheel1 and
            // this.wheel1result, and "wheel3result" goes to baseWheel3 and this.wheel3result.
            int wheel2result = 111, wheel1result = 111, wheel3result = 111;
            StartWheelRotation();
            try
            {
                wheel3result = data.GetInt("wheel1result");
                wheel2result = data.GetInt("wheel2result");
                wheel1result = data.GetInt("wheel3result");
                DestFinalWheelPosition(wheel3result, wheel2result, wheel1result);
                this.wheel1result = wheel3result.ToString();
                this.wheel2result = wheel2result.ToString();
                this.wheel3result = wheel1result.ToString();
            }
            catch (Exception)
            {
                Debug.Log("wheel result fatching exception");
                checkNetWork1();
            }

            // A missing or non-numeric "winamount" or "realchips" throws here, out of the handler.
            winAmt = data.GetUtfString("winamount");
            tempval = double.Parse(winAmt);
            arrivedBalance = double.Parse(data.GetUtfString("realchips"));
            if ("0" == comment.Trim())
            {
                try
                {
                    // A hand ID of "0" is shown as "-----", which CheckIfWheelHasStop never adds
                    // to handslist.
                    String str = data.GetUtfString("handid").Trim();
                    if (str != ("0").Trim())
                        m_sHandID = str;
                    else
                        m_sHandID = "-----";
                }
                catch (Exception)
                {
                    m_sHandID = "-----";
                }
                clr = false;
            }
            else if ("1" == comment.Trim())
            {
                //Negative message
                m_sHandID = "-----";
                ShowTweenLabel("Internal server problem occured please try again");
                bIsnewBet = true;
                ClearAllBet();
                ButtonHistory.interactable = true;
                ButtonRules.interactable = true;
            }
        }
        else if (!serverPacket.Equals("MR") && Application.loadedLevelName == loadLevelLabel)
        {
            // During a spin the refreshed balance is only saved; CheckIfWheelHasStop applies it
            // instead of the reply balance once the wheels stop.
            if (bIsWheelRotating)
            {
                tempDBalance = data.GetDouble("realchips");
                isRefreshChips = true;
            }
            else
            {
                // isRefreshChips blocks betting, clearing and windows until RefreshChips is
                // pressed. The first amount starts the blinking button, and later ones are added
                // to it.
                isRefreshChips = true;
                if (!isRefreshTaken)
                {
                    try
                    {
                        refreshAmt = data.GetDouble("refreshAmount");

                        strtBlinkRefresh();
                        isRefreshTaken = true;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    double t = data.GetDouble("refreshAmount");
                    refreshAmt += t;
                }
            }
        }
    }

    /// <summary>
    /// Accepting the refresh adds all pending amounts to the balance.
    /// </summary>
    public void RefreshChips()
    {
        stopBlinkRefresh();
    }

    void strtBlinkRefresh()
    {
        RefreshButton.SetActive(true);
        StartCoroutine("blinkButton");
    }

    /// <summary>
    /// Starts the spin-button blink only when the button is hidden, so only one blink coroutine
    /// runs.
    /// </summary>
    void spinBlinkRefresh()
    {
        if (!spinButton.activeSelf)
        {
            spinButton.SetActive(true);
            StartCoroutine("blinkSpinButton");       
        }
    }

    /// <summary>
    /// timer is set once and never changed, so the loop keeps swapping the two sprites every 0.2 s
    /// until stopBlinkSpinButton stops it by name.
    /// </summary>
    IEnumerator blinkSpinButton()
    {
        float timer = 0;
        timer += Time.deltaTime;

        while (timer > 0)
        {
            spinButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Btnbg");
            yield return new WaitForSeconds(0.2f);
            spinButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Btnbg1");
            yield return new WaitForSeconds(0.2f);
        }
    }

    void ShowCombineResultgo5()
    {
        StartCoroutine("blickResultgo5");
    }

    IEnumerator blickResultgo5()
    {
        float timer = 0;

        timer += Time.deltaTime;


        while (timer > 0)
        {
            go5.GetComponent<Image>().color = new Color(0, 0.9f, 0.12f, 0.7f);
            yield return new WaitForSeconds(0.3f);
            go5.GetComponent<Image>().color = new Color(0, 0.9f, 0.12f, 0f);
            yield return new WaitForSeconds(0.3f);
        }
    }

    void ShowCombineResultgo3()
    {
        StartCoroutine("blickResultgo3");
    }

    IEnumerator blickResultgo3()
    {
        float timer = 0;

        timer += Time.deltaTime;

        while (timer > 0)
        {
            go3.GetComponent<Image>().color = new Color(0, 0.9f, 0.12f, 0.7f);
            yield return new WaitForSeconds(0.3f);
            go3.GetComponent<Image>().color = new Color(0, 0.9f, 0.12f, 0f);
            yield return new WaitForSeconds(0.3f);
        }
    }

    void ShowCombineResultgo1()
    {
        StartCoroutine("blickResultgo1");
    }

    IEnumerator blickResultgo1()
    {
        float timer = 0;

        timer += Time.deltaTime;

        while (timer > 0)
        {
            go1.GetComponent<Image>().color = new Color(0, 0.9f, 0.12f, 0.7f);
            yield return new WaitForSeconds(0.3f);
            go1.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Stops the three cell blinks and resets their colours. go1, go3 and go5 must already have
    /// been assigned by showResults, which HideResult ensures.
    /// </summary>
    void stopBlinkResult()
    {
        StopCoroutine("blickResultgo3");
        StopCoroutine("blickResultgo5");
        StopCoroutine("blickResultgo1");

        go3.GetComponent<Image>().color = new Color(0, 0.9f, 0.12f, 0);
        go5.GetComponent<Image>().color = new Color(0, 0.9f, 0.12f, 0f);
        go1.GetComponent<Image>().color = new Color(255, 255, 255, 255);
    }

    /// <summary>
    /// Stops the blink and hides the spin button only if it is showing.
    /// </summary>
    void stopBlinkSpinButton()
    {
        if(spinButton.activeSelf)
        {
            StopCoroutine("blinkSpinButton");
            spinButton.SetActive(false);
        }
    }

    /// <summary>
    /// Adds the pending refresh to the whole part and then re-splits the balance. With dBalance
    /// 100, fraction 0.5 and a refresh of 20.25, the total is 120.75, giving 120 and 0.75.
    /// </summary>
    void stopBlinkRefresh()
    {
        StopCoroutine("blinkButton");
        isRefreshChips = false;
        RefreshButton.SetActive(false);
        dBalance += refreshAmt;
        refreshAmt = 0;
        double_dBalance = dBalance + fractdBalance;
        dBalance = (int)double_dBalance;
        fractdBalance = double_dBalance - dBalance;
        balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
        isRefreshTaken = false;
    }

    IEnumerator blinkButton()
    {
        float timer = 0;

        timer += Time.deltaTime;

        while (timer > 0)
        {
            RefreshButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("refresh");
            yield return new WaitForSeconds(0.2f);
            RefreshButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("refresh2");
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Same endless swap as blinkSpinButton, logging each pass, until stopBlinkRebetButton stops it
    /// by name.
    /// </summary>
    IEnumerator blinkRebetButton()
    {
        float timer = 0;

        timer += Time.deltaTime;
        Debug.LogError("in blinking" + timer);
        while (timer > 0)
        {
            Debug.LogError("in blinking" + timer);
            rebetButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Btnbg");
            yield return new WaitForSeconds(0.2f);
            rebetButton.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("Btnbg1");
            yield return new WaitForSeconds(0.2f);
        }
    }

    private void stopBlinkRebetButton()
    {
        
        if (rebetButton.activeSelf)
        {
            StopCoroutine("blinkRebetButton");
            rebetButton.SetActive(false);
        }
    }

    /// <summary>
    /// Only one label blink is tracked by name; stopBlinkLabel stops every "blinkLabel" coroutine
    /// and sets the given label back to white.
    /// </summary>
    public void startBlinkLabel(Text t)
    {
        StartCoroutine("blinkLabel", t);
    }

    public void stopBlinkLabel(Text t)
    {
        StopCoroutine("blinkLabel");
        t.color = Color.white;
    }

    IEnumerator blinkLabel(Text m_t)
    {
        float timer = 0;

        timer += Time.deltaTime;

        while (timer > 0)
        {
            m_t.color = Color.green;
            yield return new WaitForSeconds(0.4f);
            m_t.color = Color.white;
            yield return new WaitForSeconds(0.4f);
        }
    }

    IEnumerator blinkResultFrame()
    {
        float timer = 0;

        timer += Time.deltaTime;

        while (timer > 0)
        {
            wheelResultHigh.GetComponent<SpriteRenderer>().sprite = bingoAtlas.GetSpriteOfName("HighlightFrame");
            yield return new WaitForSeconds(0.3f);
            wheelResultHigh.GetComponent<SpriteRenderer>().sprite = bingoAtlas.GetSpriteOfName("HighlightFrame15");
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// The active check keeps a second blink coroutine from starting on the highlight frame.
    /// </summary>
    private void startBlinkResultFrame()
    {
        if (!wheelResultHigh.activeSelf)
        {
            wheelResultHigh.SetActive(true);
            StartCoroutine("blinkResultFrame");
        }
    }

    private void stopBlinkResultFrame()
    {
        if (wheelResultHigh.activeSelf)
        {
            StopCoroutine("blinkResultFrame");
            wheelResultHigh.SetActive(false);
        }
    }

    /// <summary>
    /// Uses the hundreds digit of the number: 347 gives "3BG", while 0 and any number below 100
    /// give "0BG".
    /// </summary>
    public void changeNumberBG(int num)
    {
        if(num == 0)
        {
            spriteName.GetComponent<UnityEngine.UI.Image>().sprite = bingoAtlas.GetSpriteOfName("0BG");
        }
        else
        spriteName.GetComponent<UnityEngine.UI.Image>().sprite = bingoAtlas.GetSpriteOfName((num / 100) + "BG");
    }

    /// <summary>
    /// Starts a spin. A pending refresh blocks it, and a pending rebet is charged first (or cleared
    /// if the balance is short). It then needs the table idle, a chip selected, chips placed and
    /// enough funds. It sends the bets, locks the table, closes any open window, hides the result
    /// and, with auto-play on, uses up one auto spin.
    /// </summary>
    public void sendBetsInfo()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        // Pressing spin without Rebet after a result charges the table bets here instead.
        if (bIsRebetNSpinOn)
        {
            if (dBalance - totalBet >= 0)
            {
                dBalance -= totalBet;
                balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
            }
            else
            {
                checkNclearReBet();
                ShowTweenLabel("Not Enough Balance To Rebet");
                return;
            }
        }

        if (bIsWheelRotating || betAmt == 0 || allBetsInfo.Count == 0)
        {
            return;
        }
        // totalBet has already been taken from dBalance, so the sum is the balance before these
        // bets.
        if ((dBalance + totalBet) < minBetAmount)
        {
            return;
        }
        winLabel.text = "";
        bonusLabel.text = "";
        // Both rotation flags are set before sending, so repeated presses do nothing until the
        // reply has been shown.
        bIsWheelRotating = true;
        isWheelRotating = true;
        SendBetDetails();

        HideResult();

        if(isWindowopend)
        {
            HideRules();
            HideHistory();
        }

        StopAnimationCombineResult();
        stopBlinkSpinButton();
        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        ButtonHistory.interactable = false;
        ButtonRules.interactable = false;
        doublerdbg.SetActive(true);
        triplerdbg.SetActive(true);
        stopBlinkResultFrame();

        if (m_Toggle.isOn)        
        {
            noofautospins--;
            autospinvalue.text = noofautospins.ToString() + "";
            setIsAutoPlay(true);
            stopButton.SetActive(true);
        }
    }

    /// <summary>
    /// Steps the count down, ignored while auto-play is on: 200 goes to 100, 100 to 50, 50 to 25,
    /// and anything up to 25 goes to 10. Counts above 200 also return to 10.
    /// </summary>
    public void autoSpinMinus()
    {
        if (m_Toggle.isOn)
        {
            return;
        }
        else
        {
            if (noofautospins <= 25)
            {
                noofautospins = 10;
            }
            else if (noofautospins > 25 && noofautospins <= 50)
            {
                noofautospins = 25;
            }
            else if (noofautospins > 50 && noofautospins <= 100)
            {
                noofautospins = 50;
            }
            else if (noofautospins > 100 && noofautospins <= 200)
            {
                noofautospins = 100;
            }
            else
            {
                noofautospins = 10;
            }
        }
        autospinvalue.text = noofautospins.ToString() + "";
    }

    /// <summary>
    /// Steps the count up, 10 to 25 to 50 to 100 to 200, and wraps back to 10 after that; ignored
    /// while auto-play is on.
    /// </summary>
    public void autoSpinPlus()
    {
        if (m_Toggle.isOn)
        {
            return;
        }
        else
        {
            if (noofautospins < 10)
            {
                noofautospins = 10;
            }
            else if (noofautospins >= 10 && noofautospins < 25)
            {
                noofautospins = 25;
            }
            else if (noofautospins >= 25 && noofautospins < 50)
            {
                noofautospins = 50;
            }
            else if (noofautospins >= 50 && noofautospins < 100)
            {
                noofautospins = 100;
            }
            else if (noofautospins >= 100 && noofautospins < 200)
            {
                noofautospins = 200;
            }
            else
            {
                noofautospins = 10;
            }
        }
        autospinvalue.text = noofautospins.ToString() + "";
    }

    void setIsAutoPlay(bool flag)
    {
        isautoplay = flag;
    }

    public bool getIsAutoPlay()
    {
        return isautoplay;
    }

    /// <summary>
    /// Builds the "MD" request. Types 7 and 8 are sent as 6, and types 4 and 5 as 3; all type-3 and
    /// type-6 entries are then merged into one summed entry per position, while other types pass
    /// one by one. A type-4 bet of 10 and a type-3 bet of 5 at "12" become one type-3 entry of 15.
    /// Merged entries follow the unmerged ones in the "MDOS" array.
    /// </summary>
    public override void SendBetDetails()
    {
        SFSObject sendObj = new SFSObject();
        SFSArray dataBet = new SFSArray();

        for (int i = 0; i < allBets.Size(); i++)
        {
            SFSObject tempObj = (SFSObject)allBets.GetSFSObject(i);
            SFSObject element = new SFSObject();
            int bettype = allBets.GetSFSObject(i).GetInt(betType);
            if (bettype == 7 || bettype == 8)
            {
                element.PutInt(betType, 6);
            }
            else if (bettype == 4 || bettype == 5)
            {
                element.PutInt(betType, 3);
            }
            else
            {
                element.PutInt(betType, bettype);
            }
            element.PutUtfString(betPosition, tempObj.GetUtfString(betPosition));
            element.PutDouble(betAmount, tempObj.GetDouble(betAmount));
            dataBet.AddSFSObject(element);

        }
        List<string> listOfOdds = new List<string>();
        List<string> listOfLowHighs = new List<string>();
        SFSArray groupedBets = new SFSArray();
        for (int i = 0; i < dataBet.Size(); i++)
        {
            SFSObject element = (SFSObject)dataBet.GetSFSObject(i);
            string pos = element.GetUtfString(betPosition);
            int bttype = element.GetInt(betType);
            if (bttype == 3)
            {
                if (!listOfOdds.Contains(pos))
                {
                    listOfOdds.Add(pos);
                }
            }
            else if (bttype == 6)
            {
                if (!listOfLowHighs.Contains(pos))
                {
                    listOfLowHighs.Add(pos);
                }
            }
            else
            {
                groupedBets.AddSFSObject(dataBet.GetSFSObject(i));
            }
        }
        foreach (string pos in listOfOdds)
        {
            SFSObject obj = new SFSObject();
            obj.PutInt(betType, 3);
            obj.PutUtfString(betPosition, pos);
            obj.PutDouble(betAmount, getBetAmtSum(3, pos, dataBet));
            groupedBets.AddSFSObject(obj);
        }
        foreach (string pos in listOfLowHighs)
        {
            SFSObject obj = new SFSObject();
            obj.PutInt(betType, 6);
            obj.PutUtfString(betPosition, pos);
            obj.PutDouble(betAmount, getBetAmtSum(6, pos, dataBet));
            groupedBets.AddSFSObject(obj);
        }


        sendObj.PutSFSArray("MDOS", groupedBets);
        sfxServer.Send(new ExtensionRequest("MD", sendObj, sfxServer.LastJoinedRoom));
    }

    /// <summary>
    /// Sums the amounts of entries with this type and position.
    /// </summary>
    double getBetAmtSum(int bettype, string betpos, SFSArray bets)
    {
        double sum = 0;
        for (int i = 0; i < bets.Size(); i++)
        {
            SFSObject element = (SFSObject)bets.GetSFSObject(i);
            if (element.GetInt(betType) == bettype && element.GetUtfString(betPosition) == betpos)
            {
                sum += element.GetDouble(betAmount);
            }
        }
        return sum;
    }

    /// <summary>
    /// Returns true when the balance covers the previous round's total. Otherwise it clears the
    /// table, which refunds nothing while bIsnewBet is false, and returns false.
    /// </summary>
    private bool checkNclearReBet()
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
    /// Type 3 clears the 3, 4 and 5 bets; any other value clears the triple-board bets of the
    /// current range.
    /// </summary>
    public void clearAllBetsByType(int type)
    {
        if (isWheelRotating)
        {
            ShowTweenLabel("Please wait");
            return;
        }
        else if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (!bIsWheelRotating)
        {
            if (type == 3)
            {
                ClearAllBetOnTableOfLeft();
            }
            else
            {
                ClearAllBetOnTableByType(6);
            }
        }
    }

    private bool validateRandomBets()
    {
        bool flag = true;
        return flag;
    }

    /// <summary>
    /// Removes every type 3, 4 and 5 chip and payload entry, refunds their payload sum to the
    /// balance and lowers the table total by the same amount.
    /// </summary>
    protected void ClearAllBetOnTableOfLeft()
    {
        int type = 3;
        if (allBets.Size() > 0)
        {
            double totalAmt = 0;
            List<betInfo> binfo = new List<betInfo>();
            foreach (betInfo b in allBetsInfo)
            {
                if (b.bettype == type || b.bettype == 4 || b.bettype == 5)
                {
                    b.betCollider.GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
                    Destroy(b.chipsPlaced.gameObject);
                    b.betCollider.enabled = true;
                    binfo.Add(b);
                }
            }
            // Walking from the highest index down keeps the indices still to be visited valid
            // while entries are removed.
            for (int i = allBets.Size() - 1; i != -1; i--)
            {
                int bettype = allBets.GetSFSObject(i).GetInt(betType);
                if (bettype == type || bettype == 4 || bettype == 5)
                {
                    totalAmt += allBets.GetSFSObject(i).GetDouble(betAmount);
                    allBets.RemoveElementAt(i);
                }
            }
            foreach (betInfo b_ in binfo)
            {
                allBetsInfo.Remove(b_);
            }

            dBalance += totalAmt;
            balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
            totalBet -= totalAmt;
            totalBetLabel.text = totalBet + "";
            winLabel.text = "";
            bonusLabel.text = "";
        }
    }

    /// <summary>
    /// Removes the chips of types 6, 7 and 8 whose position lies in the current hundred; with
    /// tripleRange 300 that is positions 300 to 399. Their payload entries are refunded and
    /// removed, and chips shown for other ranges stay.
    /// </summary>
    protected void ClearAllBetOnTableByType(int type)
    {
        if (allBets.Size() > 0)
        {
            double totalAmt = 0;
            List<betInfo> binfo = new List<betInfo>();
            foreach (betInfo b in allBetsInfo)
            {
                if (b.bettype == type || b.bettype == 7 || b.bettype == 8)
                {
                    int tripleRange = ChangeBetPositions.tripleRange;

                    int pos = int.Parse(b.betpos);

                    if (pos >= tripleRange && pos < tripleRange + 100)
                    {
                        b.betCollider.GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
                        Destroy(b.chipsPlaced.gameObject);
                        b.betCollider.enabled = true;
                        binfo.Add(b);
                    }
                }
            }
            // Payload indices are collected from the top down, and each only once, so removing
            // them in list order never shifts an index still waiting to be removed.
            if (type == 6)
            {
                int i = allBets.Size() - 1;
                List<string> list = new List<string>();
                for (; i != -1; i--)
                {
                    int bettype = allBets.GetSFSObject(i).GetInt(betType);

                    if ((bettype == type || bettype == 7 || bettype == 8))
                    {
                        for (int j = 0; j < binfo.Count; j++)
                        {
                            if (binfo[j].betpos.Equals(allBets.GetSFSObject(i).GetUtfString(betPosition)) && !list.Contains(""+i))
                            {
                                totalAmt += allBets.GetSFSObject(i).GetDouble(betAmount);
                                list.Add(""+i);
                            }
                        }
                    }
                }
                for (int j = 0; j < list.Count; j++)
                {
                    allBets.RemoveElementAt(int.Parse(list[j]));
                }

            }
            foreach (betInfo b_ in binfo)
            {
                allBetsInfo.Remove(b_);
            }
            dBalance += totalAmt;
            balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
            totalBet -= totalAmt;
            totalBetLabel.text = totalBet + "";
            winLabel.text = "";
            bonusLabel.text = "";
        }
    }

    /// <summary>
    /// Empties the payload and destroys every chip. totalBet is refunded only when it has been
    /// charged (bIsnewBet). prevBetTotal keeps the cleared total for checkNclearReBet.
    /// </summary>
    protected override void ClearAllBetOnTable()
    {
        int length = allBets.Size() - 1;
        while (allBets.Size() != 0)
        {
            allBets.RemoveElementAt(length);
            length = allBets.Size() - 1;
        }
        foreach (betInfo b in allBetsInfo)
        {
            b.betCollider.GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
            Destroy(b.chipsPlaced.gameObject);
            b.betCollider.enabled = true;
        }
        allBetsInfo.Clear();
        if (bIsnewBet)
        {
            dBalance += totalBet;
            balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
        }
        prevBetTotal = totalBet;
        totalBet = 0;
        totalBetLabel.text = "";
        winLabel.text = "";
        bonusLabel.text = "";
        bIsnewBet = true;
        HideResult();
        bIsRebetNSpinOn = false;
        stopBlinkSpinButton();
        StopAnimationCombineResult();

        clearButton.SetActive(false);
        doubleButton.SetActive(false);
        doublerdbg.SetActive(false);
        triplerdbg.SetActive(false);
    }

    private void updateChipLabel(int _betType, string betPos, string chipamt)
    {
        betInfo chipInfo = getAllBetsInfoByPosAndType(betPos, _betType);
        if (chipInfo.range != -999)
        {
            chipInfo.chipsPlaced.GetComponentInChildren<Text>().text = "" + chipamt;
        }
    }

    /// <summary>
    /// Removes the first payload entry at this exact position and type, giving its amount back.
    /// When a rebet is pending and the table is uncharged, it instead charges the rest of the table
    /// total (totalBet 50, removing 10, charges 40).
    /// </summary>
    public void RemoveGroupBet(int _betType, string _betPos)
    {
        if (autowaittime)
            return;
        SFSObject sendObj = new SFSObject();
        int objectNumber = 0;
        bool conBroke = false;
        double chipAmount = 0;
        betInfo ainfo = getAllBetsInfoByPosAndType(_betPos, _betType);
        for (int i = 0; i < allBets.Size(); i++)
        {
            objectNumber = -1;
            sendObj = (SFSObject)allBets.GetSFSObject(i);
            if (sendObj.GetInt(betType) == _betType && sendObj.GetUtfString(betPosition) == _betPos)
            {
                if (!bIsRebetNSpinOn)
                {
                    double temp_if = sendObj.GetDouble(betAmount);
                    chipAmount = temp_if;
                    totalBet -= temp_if;
                    totalBetLabel.text = "" + totalBet;
                    dBalance += temp_if;
                    balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance) + "";
                }
                else
                {
                    double temp_id = sendObj.GetDouble(betAmount);
                    chipAmount = temp_id;
                    totalBet -= temp_id;
                    if (!bIsnewBet)
                    {
                        prevBetTotal = 0;
                        dBalance -= totalBet;
                        bIsnewBet = true;
                        bIsRebetNSpinOn = false;
                    }
                    totalBetLabel.text = "" + totalBet;
                    prevBetTotal = totalBet;
                }
                balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) + "";

                // The chip is destroyed only when it shows exactly the removed amount; otherwise
                // other records share it.
                if (ainfo.range != -999 && double.Parse(ainfo.chipsPlaced.GetComponentInChildren<Text>().text) == chipAmount)
                {
                    ainfo.betCollider.GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
                    Destroy(ainfo.chipsPlaced.gameObject);
                }
                objectNumber = i;
                conBroke = true;

                break;
            }
        }
        if (conBroke == true)
        {
            betInfo info = getAllBetsInfoByPosAndType(_betPos, _betType);
            if (info.range != -999)
            {
                double chipamt = double.Parse(info.chipsPlaced.GetComponentInChildren<Text>().text);
                if (chipamt == chipAmount)
                {
                    allBets.RemoveElementAt(objectNumber);
                    allBetsInfo.Remove(info);
                }
                else
                {
                    // Shared chip: it keeps showing the remainder (30 minus 10 shows 20), while
                    // this payload entry and its record are removed.
                    double chipAmt = ((SFSObject)allBets.GetSFSObject(objectNumber)).GetDouble(betAmount);
                    ((SFSObject)allBets.GetSFSObject(objectNumber)).PutDouble(betAmount, (chipAmt - chipAmount));
                    int num = getAllBetsInfoIndexByPosAndType(_betPos, _betType);
                    if (num != -1)
                    {
                        info.betPlaced = "" + (chipAmt - chipAmount);
                        info.chipsPlaced.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(chipamt - chipAmount));
                        updateChipLabel(_betType, _betPos, "" + (chipamt - chipAmount));
                        allBets.RemoveElementAt(objectNumber);
                        allBetsInfo.RemoveAt(num);
                    }
                }
            }
        }
        try
        {
            if ((allBets.Size() <= 0) || allBets == null)
            {
                stopBlinkSpinButton();
                clearButton.SetActive(false);
                doubleButton.SetActive(false);
                doublerdbg.SetActive(false);
                triplerdbg.SetActive(false);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns the ten positions of a group bet. Types 4 and 7 give a row (position 3 gives 30 to
    /// 39), and types 5 and 8 give a column (3, 13, ... 93). Any other type gives ten zeros.
    /// </summary>
    private int[] generateGroupBetNumbers(int bettype, int betpos)
    {
        int[] group = new int[10];
        if (bettype == 4 || bettype == 7)
        {
            for (int i = 0; i < 10; i++)
            {
                group[i] = (betpos * 10) + i;
            }
        }
        else if (bettype == 5 || bettype == 8)
        {
            for (int i = 0; i < 10; i++)
            {
                group[i] = (i * 10) + betpos;
            }
        }
        return group;
    }

    private bool isGroupBet(int bettype)
    {
        if (bettype == 4 || bettype == 5 || bettype == 7 || bettype == 8)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes a bet. A group bet is removed one position at a time through RemoveGroupBet. A
    /// single bet is found through its chip record and payload entry, refunded as in
    /// RemoveGroupBet, and its chip is destroyed or reduced.
    /// </summary>
    public void RemoveBet(int _betType, string _betPos)
    {
        if (autowaittime)
            return;
        SFSObject sendObj = new SFSObject();
        int objectNumber = -1;
        bool conBroke = false;
        double chipAmount = 0;
        if (isGroupBet(_betType))
        {
            int[] group = generateGroupBetNumbers(_betType, int.Parse(_betPos));
            for (int i = 0; i < group.Length; i++)
            {
                if (_betType == 7 || _betType == 8)
                {
                    // Positions of types 7 and 8 are stored with the range added, so 3 with
                    // tripleRange 300 covers 330 to 339.
                    RemoveGroupBet(_betType, "" + (group[i] + ChangeBetPositions.tripleRange));
                }
                else
                {
                    RemoveGroupBet(_betType, "" + group[i]);
                }
            }
        }
        else
        {
            // Type 6 positions are moved into the current hundred, matching how they were stored.
            if (_betType == 6)
            {
                _betPos = getBetPosition(_betType, _betPos);
            }
            betInfo ainfo = getAllBetsInfoByColName(_betPos, ChangeBetPositions.tripleRange, _betType, true, true);
            for (int i = 0; i < allBets.Size(); i++)
            {
                sendObj = (SFSObject)allBets.GetSFSObject(i);
                bool tempB = true;
                // Bets of types below 6 match whatever the range; triple bets also need their
                // record's range to be -1 or the current range.
                if (_betType >= 6)
                {
                    tempB = false;
                }

                if (ainfo.range != -999 && sendObj.GetInt(betType) == _betType && sendObj.GetUtfString(betPosition) == _betPos)
                {
                    if (tempB || ainfo.range == -1 || ainfo.range == ChangeBetPositions.tripleRange)
                    {
                        if (!bIsRebetNSpinOn)
                        {
                            double temp_if = sendObj.GetDouble(betAmount);
                            chipAmount = temp_if;
                            totalBet -= temp_if;
                            totalBetLabel.text = "" + totalBet;
                            dBalance += temp_if;
                            balanceLabel.text = string.Format("{0:00.00}", dBalance + fractdBalance) + "";
                        }
                        else
                        {
                            double temp_id = sendObj.GetDouble(betAmount);
                            chipAmount = temp_id;
                            totalBet -= temp_id;
                            if (!bIsnewBet)
                            {
                                prevBetTotal = 0;
                                dBalance -= totalBet;
                                bIsnewBet = true;
                                bIsRebetNSpinOn = false;
                            }
                            totalBetLabel.text = "" + totalBet;
                            prevBetTotal = totalBet;
                        }
                        balanceLabel.text = string.Format("{0:00.00}", (dBalance + fractdBalance)) + "";
                        betInfo Gainfo = ainfo;
                        try
                        {
                            // A chip label that can't be parsed makes the catch destroy the chip
                            // anyway.
                            if (double.Parse(Gainfo.chipsPlaced.GetComponentInChildren<Text>().text) == chipAmount)
                            {
                                Gainfo.betCollider.GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
                                Destroy(Gainfo.chipsPlaced.gameObject);
                            }
                        }
                        catch (Exception ex)
                        {
                            Debug.LogError(ex);
                            Gainfo.betCollider.GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
                            Destroy(Gainfo.chipsPlaced.gameObject);
                        }

                        objectNumber = i;
                        conBroke = true;
                        break;
                    }
                }
            }
            if (conBroke == true && objectNumber >= 0)
            {
                betInfo info = getAllBetsInfoByPosAndType(_betPos, _betType);
                if (info.range != -999)
                {
                    double chipamt = double.Parse(info.chipsPlaced.GetComponentInChildren<Text>().text);

                    if (chipamt == chipAmount)
                    {
                        allBets.RemoveElementAt(objectNumber);
                        allBetsInfo.Remove(info);
                    }
                    else
                    {
                        // Here the payload entry stays, with its amount reduced by the removed
                        // amount. An entry that reaches zero is dropped by removeZeroBets on the
                        // next merge attempt.
                        double chipAmt = ((SFSObject)allBets.GetSFSObject(objectNumber)).GetDouble(betAmount);
                        ((SFSObject)allBets.GetSFSObject(objectNumber)).PutDouble(betAmount, (chipAmt - chipAmount));
                        int num = getAllBetsInfoIndexByPosAndType(_betPos, _betType);
                        if (num != -1)
                        {
                            info.betPlaced = "" + (chipAmt - chipAmount);
                            info.chipsPlaced.GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName(getChipName(chipamt - chipAmount));
                            updateChipLabel(_betType, _betPos, "" + (chipamt - chipAmount));
                            allBetsInfo.RemoveAt(num);
                        }
                    }
                }
            }
        }
        try
        {
            if ((allBets.Size() <= 0) || allBets == null)
            {
                stopBlinkSpinButton();
                clearButton.SetActive(false);
                doubleButton.SetActive(false);
                doublerdbg.SetActive(false);
                triplerdbg.SetActive(false);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    /// <summary>
    /// _chip is a 1-based slot in betChips; a lastBetChip of 0 means no chip has been picked yet.
    /// </summary>
    private void AddChip(int _amt, int _chip) //Changes the color of the currently selected chip, and changes the global variable to reflect the selection
    {
        betAmt = _amt;
        if (lastBetChip != 0)
        {

            betChips[lastBetChip - 1].interactable = true;
        }
        lastBetChip = _chip;
        betChips[lastBetChip - 1].interactable = false;
    }

    /// <summary>
    /// Chip buttons: each passes its value and slot, from 2 in slot 1 up to 3000 in slot 9.
    /// </summary>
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

    public void AddChip20()
    {
        AddChip(20, 4);
    }

    public void AddChip50()
    {
        AddChip(50, 5);
    }

    public void AddChip100()
    {
        AddChip(100, 6);
    }

    public void AddChip500()
    {
        AddChip(500, 7);
    }

    public void AddChip1k()
    {
        AddChip(1000, 8);
    }

    public void AddChip3k()
    {
        AddChip(3000, 9);
    }

    /// <summary>
    /// Turns on every collider under the objects tagged "Disable"; DisableClick turns them off.
    /// </summary>
    public void EnableClick()
    {
        foreach (GameObject t in m_gDisableClick)
        {
            foreach (Collider c in t.GetComponentsInChildren<Collider>())
            {
                c.GetComponent<Collider>().enabled = true;
            }
        }
    }

    public void DisableClick()
    {
        foreach (GameObject t in m_gDisableClick)
        {
            foreach (Collider c in t.GetComponentsInChildren<Collider>())
            {
                c.GetComponent<Collider>().enabled = false;
            }
        }
    }
    /// <summary>
    /// AlertLabel is found by name in Start; the box and both texts are emptied.
    /// </summary>
    private void hideAlertBox()
    {
        alert.text = "";
        AlertBox.SetActive(false);
        AlertLabel.GetComponent<Text>().text = "";
    }

    /// <summary>
    /// Type 1 hides the box after 1.5 s. Type 2 hides it after 2 s and then sends the player back
    /// to the login screen.
    /// </summary>
    private void showAlertBox(string msg, int type)
    {
        alert.text = "Alert !";
        AlertBox.SetActive(true);
        AlertLabel.GetComponent<Text>().text = msg;
        if (type == 1)
        {
            StartCoroutine(HideAlert());
        }
        if (type == 2)
        {
            StartCoroutine(hideNetworkAlert());
        }
    }

    IEnumerator hideNetworkAlert()
    {
        yield return new WaitForSeconds(2.0f);
        hideAlertBox();
        networkManager.reLoadLoginScreen();
    }

    /// <summary>
    /// Appends one row to the five history columns. After the first row an extra newline separates
    /// rows. The play column shows totalBet at the moment the result is shown.
    /// </summary>
    public void HistoryContent()
    {
        count++;
        if (flag != 0)
        {
            m_lBallPosLabel.text += "\n";
            m_lPlayLabel.text += "\n";
            m_lWonLabel.text += "\n";
            m_lNoLabel.text += "\n";
            m_lHandIDLabel.text += "\n";
        }

        m_lBallPosLabel.text += "\n" + m_sBallPos;
        m_lPlayLabel.text += "\n" + totalBet;
        m_lWonLabel.text += "\n" + m_sWon;
        m_lNoLabel.text += "\n" + count;
        m_lHandIDLabel.text += "\n" + m_sHandID;

        m_sBallPos = "";
        m_sWon = "";
        flag = 1;
    }

    /// <summary>
    /// Refused while a refresh is pending. It records whether spin was available, opens the history
    /// window and hides the betting buttons (or the rebet blink) underneath.
    /// </summary>
    public void ShowHistory()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (spinButton.active)
        {
            spinflag = true;
        }
        else
        {
            spinflag = false;
        }

        isWindowopend = true;
        m_gHistory.SetActive(true);
        if (bIsRebetNSpinOn)
        {
            stopBlinkRebetButton();
        }
        else
        {
            clearButton.SetActive(false);
            doubleButton.SetActive(false);
            stopBlinkSpinButton();
        }
    }

    /// <summary>
    /// Restores whatever ShowHistory hid: the blinking rebet button if a rebet is pending, or
    /// Clear, Double and spin if spin was showing.
    /// </summary>
    public void HideHistory()
    {
        m_gHistory.SetActive(false);
        if (bIsRebetNSpinOn)
        {
            rebetButton.SetActive(true);
            StartCoroutine("blinkRebetButton");
        }
      
        else
        {
            if (spinflag)
            {
                clearButton.SetActive(true);
                doubleButton.SetActive(true);
                spinBlinkRefresh();
            }
        }
        isWindowopend = false;
    }

    /// <summary>
    /// Like ShowHistory, but closes an open history window first, so only one window is open at a
    /// time.
    /// </summary>
    public void ShowRules()
    {
        if (isRefreshChips)
        {
            ShowTweenLabel("Accept Refresh Amount");
            return;
        }
        if (isWindowopend)
        {
            HideHistory();
        }
        if (spinButton.active)
        {
            spinflag = true;
        }
        else
        {
            spinflag = false;
        }
        isWindowopend = true;
        m_gRulesWindow.SetActive(true);
        if (bIsRebetNSpinOn)
        {
            stopBlinkRebetButton();
            rebetButton.SetActive(false);
        }
        else
        {
            clearButton.SetActive(false);
            doubleButton.SetActive(false);
            stopBlinkSpinButton();
        }

    }

    /// <summary>
    /// Restores the buttons the same way HideHistory does.
    /// </summary>
    public void HideRules()
    {
        m_gRulesWindow.SetActive(false);
        if (bIsRebetNSpinOn)
        {
            rebetButton.SetActive(true);
            StartCoroutine("blinkRebetButton");
        }
        else
        {
            if (spinflag)
            {
                clearButton.SetActive(true);
                doubleButton.SetActive(true);
                spinBlinkRefresh();
            }
        }
        isWindowopend = false;
    }

    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(1.5f);
        hideAlertBox();
    }

    public override double BetAmt()
    {
        return betAmt;
    }

    public override bool BIsWheelRotating()
    {
        return bIsWheelRotating;
    }

    public override bool BIsTableMaxBetLimit()
    {
        return bIsTableMaxBetLimit;
    }

    /// <summary>
    /// Keyboard shortcuts: C clears and Enter spins, both only while no window is open; Delete or
    /// keypad period rebets; D doubles. Each works only while its button is showing. It also
    /// rescales the wheels when the camera aspect changes.
    /// </summary>
    private void Update()
    {
        if (!isWindowopend)
        {
            if (Input.GetKeyDown(KeyCode.C) && clearButton.active)
            {
                ClearAllBet();
            }
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                if (spinButton.active)
                {
                    sendBetsInfo();
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.Delete) || Input.GetKeyDown(KeyCode.KeypadPeriod))
        {
            if (rebetButton.active)
            {
                Rebet();
            }
        }
        if (aspect != Camera.main.aspect)
        {
            countaspect++;
            aspect = Camera.main.aspect;
            SetWheelPosition();
        }
        if (Input.GetKeyDown(KeyCode.D) && doubleButton.active)
        {
            DoubleBet();
        }
    }

    private void checkNetWork()
    {
        if (!sfxServer.IsConnected)
        {
            showAlertBox("Please Wait Network is not Responding", 2);
        }
    }

    /// <summary>
    /// Shows the network alert at once, which returns the player to login after 2 seconds.
    /// </summary>
    private void checkNetWork1()
    {
        showAlertBox("Please Wait Network is not Responding", 2);
    }

    /// <summary>
    /// Loads scene 0 straight away.
    /// </summary>
    private void reLoadLoginScreen()
    {
        showAlertBox("ReLogin Again", 1);
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Scales the wheel panel by aspect ratio: 16:9 (about 1.78) gives 0.16, 16:10 (1.6) gives
    /// 0.145, 3:2 gives 0.14, 4:3 (about 1.333) gives 0.128, and anything narrower gives 0.12.
    /// </summary>
    private void SetWheelPosition()
    {
        if (Camera.main.aspect >= 1.7)
        {
            wheelPanel.localScale = new Vector3(0.16f, 0.16f, 0.16f);
        }
        else if (Camera.main.aspect >= 1.6)
        {
            wheelPanel.localScale = new Vector3(0.145f, 0.145f, 0.145f);
        }
        else if (Camera.main.aspect >= 1.5)
        {
            wheelPanel.localScale = new Vector3(0.14f, 0.14f, 0.14f);
        }
        else if (Camera.main.aspect >= 1.33)
        {
            wheelPanel.localScale = new Vector3(0.128f, 0.128f, 0.128f);
        }
        else
        {
            wheelPanel.localScale = new Vector3(0.12f, 0.12f, 0.12f);
        }
    }

    /// <summary>
    /// When the triple range has changed, hides the chips of other ranges and shows those of the
    /// new range. The payload is left as it is, so hidden bets are still sent with the spin.
    /// </summary>
    public void toggleBetsBasedOnBetPos()
    {
        int range = ChangeBetPositions.tripleRange;
        int pastRange = ChangeBetPositions.pastRange;
        if (range != pastRange && allBets != null)
        {
            ClearAllBetOnTable(range);
            enableBets(range);
        }
    }

    /// <summary>
    /// Hides, without removing, triple-board chips outside the range: type 6 by whether the
    /// position lies in the range's hundred, types 7 and 8 by their stored range.
    /// </summary>
    private void ClearAllBetOnTable(int range)
    {
        if (allBets != null)
        {
            foreach (betInfo b in allBetsInfo)
            {
                if (b.bettype >= 6)
                {
                    int pos = int.Parse(b.betpos);
                    bool hide = false;
                    if (b.bettype == 6)
                    {
                        if (pos < range || pos >= range + 100)
                        {
                            hide = true;
                        }
                    }
                    else if (b.bettype == 7 || b.bettype == 8)
                    {
                        if (b.range != range)
                        {
                            hide = true;
                        }
                    }
                    if (hide)
                    {
                        b.betCollider.GetComponentInChildren<Text>().alignment = TextAnchor.MiddleCenter;
                        b.chipsPlaced.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows again the triple-board chips that belong to this range, using the same rules as the
    /// hiding overload.
    /// </summary>
    public void enableBets(int range)
    {
        foreach (betInfo b in allBetsInfo)
        {
            if (b.bettype >= 6)
            {
                int pos = int.Parse(b.betpos);
                bool show = false;
                if (b.bettype == 6)
                {
                    if (pos >= range && pos < range + 100)
                    {
                        show = true;
                    }
                }
                else if (b.bettype == 7 || b.bettype == 8)
                {
                    if (range == b.range)
                    {
                        show = true;
                    }
                }
                if (show)
                {
                    b.betCollider.GetComponentInChildren<Text>().alignment = TextAnchor.UpperLeft;
                    b.chipsPlaced.gameObject.SetActive(true);
                }
            }
        }
    }
}
