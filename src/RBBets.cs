/*
 * Handles input on one betting spot of a wheel table and forwards placements and removals to the
 * game controller the active scene uses. Awake finds either RBGameLogic or TripleWheelTimerLogic
 * through the GameController tag, and every later method tests the scene name again to pick the
 * matching one, leaving the other reference null. Clicks, key presses and touches all lead to
 * PlaceBet, which blocks re-entry and runs a chain of state checks before adding a single bet, a
 * ten-number group bet or a removal. The random-bet entry points clear this spot's bet type and
 * then place bets on distinct random numbers below 100.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class RBBets : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    /// <summary>
    /// Scene name that selects RBGameLogic; in any other scene the TripleWheelTimerLogic path runs.
    /// </summary>
    private string _sceneLoaded = "RashiBday";
    /// <summary>
    /// Values are sent to the controllers as int; PlacingBet and printNumbers also test casts to 3,
    /// 4, 5, 7 and 8, which have no named member here.
    /// </summary>
    public enum BetType
    {
        NONE = -1,
        COMBO = 0,
        BIRTHDAY = 1,
        RASHI = 2,
    }

    static string name = "ram";

    [SerializeField]
    BetType betType;
    /// <summary>
    /// Both limits pass unchanged into the controllers' AddSFSBetObject calls; this class never
    /// compares a bet against them itself.
    /// </summary>
    [SerializeField] private int maxBetLimit;
    [SerializeField] private int minBetLimit;
    /// <summary>
    /// Copied from the GameObject name in Start; group bets parse it as an integer, so those spots
    /// need numeric names.
    /// </summary>
    private string betPos;

    /// <summary>
    /// Passed by ref to AddSFSBetObject when a single bet is placed on this spot.
    /// </summary>
    Collider thisCollider;

    bool m_bPressed;
    /// <summary>
    /// Set by a long touch in Update and read by PlacingBet and TimerPlacingBet to remove instead
    /// of add.
    /// </summary>
    bool m_bRemoveBet;

    /// <summary>
    /// Seconds the current touch has been held; reset only when the touch ends.
    /// </summary>
    float m_fTimer;

    /// <summary>
    /// Written by RBChangeBetPositions.changeBG with the selected number range, for example 100 or
    /// 300.
    /// </summary>
    public int ComboBet { get; set; }

    private RBGameLogic gameLogic;
    private TripleWheelTimerLogic gameLogicTimer;

    /// <summary>
    /// Either key triggers PlaceBet, but only in frames with no touch on screen.
    /// </summary>
    [SerializeField] private KeyCode KeyToDetect;
    [SerializeField] private KeyCode KeyToDetect2;

    /// <summary>
    /// Each branch needs an object tagged GameController carrying the matching component, otherwise
    /// the lookup throws before any bet can be made.
    /// </summary>
    private void Awake()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(_sceneLoaded))
        {
            gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<RBGameLogic>();
        }
        else
        {
            gameLogicTimer = GameObject.FindGameObjectWithTag("GameController").GetComponent<TripleWheelTimerLogic>();
        }
    }

    void Start()
    {
        betPos = gameObject.name;
        thisCollider = GetComponent<Collider>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Other mouse buttons are ignored by this handler.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            OnRightClick();
        }
    }

    void OnRightClick()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(_sceneLoaded))
        {
            // AutoWaitTime blocks silently, with no label, unlike the checks below.
            if (gameLogic.AutoWaitTime)
            {
                return;
            }


            if (gameLogic.IsWheelRotating)
            {
                gameLogic.ShowTweenLabel("Please wait");
                return;
            }

            if (gameLogic.IsRefreshChips)
            {
                gameLogic.ShowTweenLabel("Accept Refresh Amount");
                return;
            }

            if (gameLogic.RebetButton.activeSelf)
            {
                gameLogic.ShowTweenLabel("Please Click on Rebet button");
                return;
            }

            if (gameLogic.getDBalance() <= 0)
            {
                gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
            }

            if (gameLogic.BetAmt() == 0d)
            {
                gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
                return;
            }

            // The bet type goes as its int value together with this spot's name.
            gameLogic.RemoveBet((int)betType, betPos);
        }
        else
        {

            if (gameLogicTimer.BIsWheelRotating())
            {
                gameLogicTimer.ShowAlert("Please wait");
                return;
            }

            if (gameLogicTimer.isRefreshChips)
            {
                gameLogicTimer.ShowAlert("Accept Refresh Amount");
                return;
            }

            // BetAcceptFlag must be true for the timer table to take changes; this check exists
            // only in the timer branch.
            if (!gameLogicTimer.BetAcceptFlag)
            {
                gameLogicTimer.ShowAlert("No More Play Please");
                return;
            }

            if (gameLogicTimer.rebetButton.activeSelf)
            {
                gameLogicTimer.ShowAlert("Please Click on Repeat button");
                return;
            }

            if (gameLogicTimer.getDBalance() <= 0)
            {
                gameLogicTimer.ShowAlert("Insufficient Balance To Place Bet ");
            }

            if (gameLogicTimer.BetAmt() == 0d)
            {
                gameLogicTimer.ShowAlert("Please select a Chip before placing bets!");
                return;
            }

            gameLogicTimer.RemoveBet((int)betType, betPos);

        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Touch tracking and keyboard input are exclusive: keys are only read when Input.touchCount is
    /// zero.
    /// </summary>
    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is tracked, and because touch input is global, a long press
            // anywhere on screen sets the remove flag on every RBBets instance.
            Touch _touch = Input.GetTouch(0);
            if (_touch.phase == TouchPhase.Began)
            {
                // A new touch clears the remove flag left by an earlier long press, so a short tap
                // places a bet again.
                m_bPressed = true;
                m_bRemoveBet = false;
            }

            if (_touch.phase == TouchPhase.Ended)
            {
                m_bPressed = false;

                // m_bRemoveBet is left as it is here, so the bet action that follows a long press
                // still sees it.
                m_fTimer = 0f;
            }

            if (m_bPressed)
            {
                m_fTimer += Time.deltaTime;
                // Half a second of holding turns the next placement into a removal. The flag stays
                // set until the next touch begins.
                if (m_fTimer >= 0.5f)
                {
                    m_bRemoveBet = true;
                    return;
                }
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyToDetect) || Input.GetKeyDown(KeyToDetect2))
            {
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(_sceneLoaded))
                {
                    // Keys are ignored while the controller reports an open window.
                    if (!gameLogic.IsWindowOpened)
                    {
                        PlaceBet();
                    }
                }
                else
                {
                    if (!gameLogicTimer.isWindowopend)
                    {
                        PlaceBet();
                    }
                }
            }
        }
    }

    public void OnClick()
    {
        PlaceBet();
    }
    /// <summary>
    /// IsPlacingBet lives on the shared controller, so while any spot is inside its placement call
    /// every other spot's PlaceBet returns at once. The flag is set and cleared around one
    /// synchronous call. AutoWaitTime is only checked for the RashiBday controller.
    /// </summary>
    private void PlaceBet()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(_sceneLoaded))
        {
            if (gameLogic.AutoWaitTime)
            {
                return;
            }

            if (gameLogic.IsPlacingBet) return;
            gameLogic.IsPlacingBet = true;
            PlacingBet();
            gameLogic.IsPlacingBet = false;
        }
        else
        {

            if (gameLogicTimer.IsPlacingBet) return;
            gameLogicTimer.IsPlacingBet = true;
            TimerPlacingBet();
            gameLogicTimer.IsPlacingBet = false;
        }
    }

    public void sendRandomBets(int val)
    {
    }

    /// <summary>
    /// Replaces every bet of this spot's type with val bets on distinct random numbers from 0 to
    /// 99. The cost is BetAmt() * val: with a chip of 10 and val 5, a balance below 50 is refused,
    /// and a total label reading 299980 gives 300030, above the 300000 ceiling, so that is refused
    /// too. The timer branch checks wheel rotation and BetAcceptFlag only after the money checks.
    /// </summary>
    public void makeBetRandom(int val)
    {

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(_sceneLoaded))
        {
            if (gameLogic.IsWheelRotating)
            {
                gameLogic.ShowTweenLabel("Please wait");
                return;
            }

            if (gameLogic.IsRefreshChips)
            {
                gameLogic.ShowTweenLabel("Accept Refresh Amount");
                return;
            }

            if (gameLogic.RebetButton.activeSelf)
            {
                gameLogic.ShowTweenLabel("Please Click on Rebet button");
                return;
            }

            if (gameLogic.getDBalance() <= 0)
            {
                gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
            }

            if (gameLogic.BetAmt() == 0d)
            {
                gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
                return;
            }

            // An empty total label skips the ceiling check; a non-empty one must parse with
            // double.Parse or it throws.
            if (gameLogic.getDBalance() < gameLogic.BetAmt() * val)
            {
                gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
                return;
            }

            else if (gameLogic.totalBetLabel.text.Trim().Length != 0 && gameLogic.BetAmt() * val + double.Parse(gameLogic.totalBetLabel.text) > 300000)
            {
                gameLogic.ShowTweenLabel("Bet Can't Be Placed As It Exceeds MaxBet");
                return;
            }

            // Existing bets of this type are cleared only after every check above passed, so a
            // refused request leaves them in place.
            gameLogic.clearAllBetsByType((int)betType);
        }
        else
        {
            if (gameLogicTimer.isRefreshChips)
            {
                gameLogicTimer.ShowAlert("Accept Refresh Amount");
                return;
            }

            if (gameLogicTimer.rebetButton.activeSelf)
            {
                gameLogicTimer.ShowAlert("Please Click on Rebet button");
                return;
            }

            if (gameLogicTimer.getDBalance() <= 0)
            {
                gameLogicTimer.ShowAlert("Insufficient Balance To Place Bet ");
            }

            if (gameLogicTimer.BetAmt() == 0d)
            {
                gameLogicTimer.ShowAlert("Please select a Chip before placing bets!");
                return;
            }

            if (gameLogicTimer.getDBalance() < gameLogicTimer.BetAmt() * val)
            {
                gameLogicTimer.ShowAlert("Insufficient Balance To Place Bet ");
                return;
            }

            else if (gameLogicTimer.totalBetLabel.text.Trim().Length != 0 && gameLogicTimer.BetAmt() * val + double.Parse(gameLogicTimer.totalBetLabel.text) > 300000)
            {
                gameLogicTimer.ShowAlert("Bet Can't Be Placed As It Exceeds MaxBet");
                return;
            }

            if (gameLogicTimer.BIsWheelRotating())
            {
                gameLogicTimer.ShowAlert("Please wait");
                return;
            }

            if (!gameLogicTimer.BetAcceptFlag)
            {
                gameLogicTimer.ShowAlert("No More Play Please");
                return;
            }

            gameLogicTimer.clearAllBetsByType((int)betType);
        }

        // Reached only when no branch returned; val must be at most 100 for getRandomNumbers to
        // finish.
        getRandomNumbers(val);
    }

    /// <summary>
    /// Runs the same checks, clearing and random draw as makeBetRandom.
    /// </summary>
    public void makeTripleRandom(int val)
    {

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(_sceneLoaded))
        {
            if (gameLogic.IsWheelRotating)
            {
                gameLogic.ShowTweenLabel("Please wait");
                return;
            }

            if (gameLogic.IsRefreshChips)
            {
                gameLogic.ShowTweenLabel("Accept Refresh Amount");
                return;
            }

            if (gameLogic.RebetButton.activeSelf)
            {
                gameLogic.ShowTweenLabel("Please Click on Rebet button");
                return;
            }

            if (gameLogic.getDBalance() <= 0)
            {
                gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
            }

            if (gameLogic.BetAmt() == 0d)
            {
                gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
                return;
            }

            if (gameLogic.getDBalance() < gameLogic.BetAmt() * val)
            {
                gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
                return;
            }

            else if (gameLogic.totalBetLabel.text.Trim().Length != 0 && gameLogic.BetAmt() * val + double.Parse(gameLogic.totalBetLabel.text) > 300000)
            {
                gameLogic.ShowTweenLabel("Bet Can't Be Placed As It Exceeds MaxBet");
                return;
            }

            gameLogic.clearAllBetsByType((int)betType);
        }
        else
        {
            if (gameLogicTimer.isRefreshChips)
            {
                gameLogicTimer.ShowAlert("Accept Refresh Amount");
                return;
            }

            if (gameLogicTimer.rebetButton.activeSelf)
            {
                gameLogicTimer.ShowAlert("Please Click on Rebet button");
                return;
            }

            if (gameLogicTimer.getDBalance() <= 0)
            {
                gameLogicTimer.ShowAlert("Insufficient Balance To Place Bet ");
            }

            if (gameLogicTimer.BetAmt() == 0d)
            {
                gameLogicTimer.ShowAlert("Please select a Chip before placing bets!");
                return;
            }

            if (gameLogicTimer.getDBalance() < gameLogicTimer.BetAmt() * val)
            {
                gameLogicTimer.ShowAlert("Insufficient Balance To Place Bet ");
                return;
            }

            else if (gameLogicTimer.totalBetLabel.text.Trim().Length != 0 && gameLogicTimer.BetAmt() * val + double.Parse(gameLogicTimer.totalBetLabel.text) > 300000)
            {
                gameLogicTimer.ShowAlert("Bet Can't Be Placed As It Exceeds MaxBet");
                return;
            }

            if (gameLogicTimer.BIsWheelRotating())
            {
                gameLogicTimer.ShowAlert("Please wait");
                return;
            }

            if (!gameLogicTimer.BetAcceptFlag)
            {
                gameLogicTimer.ShowAlert("No More Play Please");
                return;
            }

            gameLogicTimer.clearAllBetsByType((int)betType);
        }

        getRandomNumbers(val);
    }


    /// <summary>
    /// Placement path for the RashiBday controller, called only from PlaceBet while IsPlacingBet is
    /// held. After the shared checks it removes when a long press set m_bRemoveBet, does nothing
    /// while BIsWheelRotating is true, expands types 4, 5, 7 and 8 into group bets, and otherwise
    /// adds one bet on this spot with its own collider.
    /// </summary>
    void PlacingBet()
    {
        if (gameLogic.IsWheelRotating)
        {
            gameLogic.ShowTweenLabel("Please wait");
            return;
        }

        if (gameLogic.IsRefreshChips)
        {
            gameLogic.ShowTweenLabel("Accept Refresh Amount");
            return;
        }

        if (gameLogic.RebetButton.activeSelf)
        {
            gameLogic.ShowTweenLabel("Please Click on Rebet button");
            return;
        }

        if (gameLogic.getDBalance() <= 0)
        {
            gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
        }

        if (gameLogic.BetAmt() == 0d)
        {
            gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
            return;
        }

        // Removal takes priority over every kind of add once the checks above pass.
        if (m_bRemoveBet)
        {
            gameLogic.RemoveBet((int)betType, betPos);
            return;
        }

        if (gameLogic.BIsWheelRotating())
        {
            return;
        }

        if (betType == (BetType)4 || betType == (BetType)5 || betType == (BetType)7 || betType == (BetType)8)
        {
            // Int32.Parse throws if this spot's GameObject name is not an integer.
            generateGroupBet((int)betType, Int32.Parse(betPos));
            return;
        }
        gameLogic.AddSFSBetObject((int)betType, betPos, transform.position, ref thisCollider, minBetLimit, maxBetLimit);


    }

    /// <summary>
    /// Builds ten numbers from one digit: types 4 and 7 take a row, so betpos 3 gives 30 to 39;
    /// types 5 and 8 take a column, so betpos 3 gives 3, 13 up to 93. Any other type leaves all ten
    /// entries at 0. maxBetCheckFlag is cleared first so the early exit in printNumbers starts
    /// fresh for this group.
    /// </summary>
    private void generateGroupBet(int bettype, int betpos)
    {
        int[] numbers = new int[10];
        int type = bettype;

        if (bettype == 4 || bettype == 7)
        {
            for (int i = 0; i < 10; i++)
            {
                numbers[i] = (betpos * 10) + i;
            }
        }
        else if (bettype == 5 || bettype == 8)
        {
            for (int i = 0; i < 10; i++)
            {
                numbers[i] = (i * 10) + betpos;
            }
        }

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(_sceneLoaded))
        {
            gameLogic.maxBetCheckFlag = false;
        }
        else
        {
            gameLogicTimer.maxBetCheckFlag = false;
        }

        printNumbers(numbers, type);

    }

    /// <summary>
    /// Timer-controller counterpart of PlacingBet. It also checks BetAcceptFlag, and besides the
    /// wheel it skips adds while BIsTableMaxBetLimit is true; removal is decided before those two.
    /// </summary>
    void TimerPlacingBet()
    {


        if (gameLogicTimer.BIsWheelRotating())
        {
            gameLogicTimer.ShowAlert("Please wait");
            return;
        }

        if (gameLogicTimer.isRefreshChips)
        {
            gameLogicTimer.ShowAlert("Accept Refresh Amount");
            return;
        }

        if (!gameLogicTimer.BetAcceptFlag)
        {
            gameLogicTimer.ShowAlert("No More Play Please");
            return;
        }

        if (gameLogicTimer.rebetButton.activeSelf)
        {
            gameLogicTimer.ShowAlert("Please Click on Repeat button");
            return;
        }

        if (gameLogicTimer.getDBalance() <= 0)
        {
            gameLogicTimer.ShowAlert("Insufficient Balance To Place Bet ");
        }

        if (gameLogicTimer.BetAmt() == 0d)
        {
            gameLogicTimer.ShowAlert("Please select a Chip before placing bets!");
            return;
        }


        if (m_bRemoveBet)
        {
            gameLogicTimer.RemoveBet((int)betType, betPos);
            return;
        }

        if (gameLogicTimer.BIsWheelRotating() || gameLogicTimer.BIsTableMaxBetLimit())
        {
            return;
        }

        if (betType == (BetType)4 || betType == (BetType)5 || betType == (BetType)7 || betType == (BetType)8)
        {
            generateGroupBet((int)betType, Int32.Parse(betPos));
            return;
        }

        gameLogicTimer.AddSFSBetObject((int)betType, betPos, transform.position, ref thisCollider, minBetLimit, maxBetLimit);
    }

    /// <summary>
    /// Draws size distinct integers from 0 to 99 by rejection, discarding and retrying any draw
    /// already in the array. With size above 100 no new value exists and the loop cannot end. Each
    /// call creates its own System.Random.
    /// </summary>
    private void getRandomNumbers(int size)
    {
        int[] numbers = new int[size];
        int range = 100;

        // Filling with -1 keeps 0 drawable; with the default zeros isExist would treat 0 as
        // already taken.
        numbers = fillEmpty(numbers);
        System.Random random = new System.Random();

        for (int i = 0; i < numbers.Length;)
        {
            int rand = random.Next(0, range);
            if (!isExist(numbers, rand))
            {
                numbers[i] = rand;
                i++;
            }
        }
        printNumbers(numbers);
    }

    /// <summary>
    /// Places one bet per number on this spot's bet type; type 3 looks colliders up with
    /// getColliderByName, every other type with getTripleColByName. Each bet carries this spot's
    /// transform position, not the target number's.
    /// </summary>
    private void printNumbers(int[] numbers)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(_sceneLoaded))
        {
            for (int i = 0; i < numbers.Length; i++)
            {
                Collider Collidername;
                if (betType == (BetType)3)
                {
                    Collidername = gameLogic.getColliderByName(numbers[i] + "");
                }
                else
                {
                    Collidername = gameLogic.getTripleColByName(numbers[i] + "");
                }

                gameLogic.AddSFSBetObject((int)betType, numbers[i] + "", transform.position, ref Collidername, minBetLimit, maxBetLimit);
            }
        }
        else
        {
            for (int i = 0; i < numbers.Length; i++)
            {
                Collider Collidername;
                if (betType == (BetType)3)
                {
                    Collidername = gameLogicTimer.getColliderByName(numbers[i] + "");
                }
                else
                {
                    Collidername = gameLogicTimer.getTripleColByName(numbers[i] + "");
                }

                gameLogicTimer.AddSFSBetObject((int)betType, numbers[i] + "", transform.position, ref Collidername, minBetLimit, maxBetLimit);
            }
        }
    }

    /// <summary>
    /// Group version: types 4 and 5 resolve plain colliders, 7 and 8 triple colliders.
    /// maxBetCheckFlag is tested before each number, so bets already added stay and the rest are
    /// dropped once it turns true. The RashiBday branch sends AddSFSBetObjectGroup and the timer
    /// branch SBetObjectGroup.
    /// </summary>
    private void printNumbers(int[] numbers, int groupbetType)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(_sceneLoaded))
        {
            for (int i = 0; i < numbers.Length; i++)
            {
                Collider Collidername;
                if (groupbetType == 4 || groupbetType == 5)
                {
                    Collidername = gameLogic.getColliderByName(numbers[i] + "");
                }
                else
                {
                    Collidername = gameLogic.getTripleColByName(numbers[i] + "");
                }

            }

            for (int i = 0; i < numbers.Length; i++)
            {
                if (gameLogic.maxBetCheckFlag) return;
                Collider Collidername;
                if (groupbetType == 4 || groupbetType == 5)
                {
                    Collidername = gameLogic.getColliderByName(numbers[i] + "");
                }
                else
                {
                    Collidername = gameLogic.getTripleColByName(numbers[i] + "");
                }

                gameLogic.AddSFSBetObjectGroup((int)betType, numbers[i] + "", transform.position, ref Collidername, minBetLimit, maxBetLimit);
            }

        }
        else
        {

            for (int i = 0; i < numbers.Length; i++)
            {
                Collider Collidername;
                if (groupbetType == 4 || groupbetType == 5)
                {
                    Collidername = gameLogicTimer.getColliderByName(numbers[i] + "");
                }
                else
                {
                    Collidername = gameLogicTimer.getTripleColByName(numbers[i] + "");
                }
            }

            for (int i = 0; i < numbers.Length; i++)
            {
                Collider Collidername;
                if (gameLogicTimer.maxBetCheckFlag) return;
                if (groupbetType == 4 || groupbetType == 5)
                {
                    Collidername = gameLogicTimer.getColliderByName(numbers[i] + "");
                }
                else
                {
                    Collidername = gameLogicTimer.getTripleColByName(numbers[i] + "");
                }

                gameLogicTimer.SBetObjectGroup((int)betType, numbers[i] + "", transform.position, ref Collidername, minBetLimit, maxBetLimit);
            }
        }
    }

    /// <summary>
    /// Sets every entry to -1 in place and returns the same array.
    /// </summary>
    private int[] fillEmpty(int[] numbers)
    {
        for (int i = 0; i < numbers.Length; i++)
        {
            numbers[i] = -1;
        }
        return numbers;
    }

    /// <summary>
    /// Linear search that stops at the first match.
    /// </summary>
    private bool isExist(int[] numbers, int number)
    {
        bool isExit = false;
        for (int i = 0; i < numbers.Length && !isExit; i++)
        {
            if (numbers[i] == number)
            {
                isExit = true;
            }
        }
        return isExit;
    }
}
