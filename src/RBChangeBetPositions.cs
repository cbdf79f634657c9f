/*
 * Switches the active number range on the betting table and tells the scene's controller to
 * refresh bets, hide the result and change number backgrounds. Awake picks RBGameLogic or
 * TripleWheelTimerLogic by scene name, and the static tripleRange and pastRange expose the current
 * and previous range to other code. changeBG pushes a range value into every RBBets listed in
 * numberbg.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RBChangeBetPositions : MonoBehaviour
{
    List<string> content = new List<string>();

    public Text[] lblContents;
    public GameObject[] numberbg;

    /// <summary>
    /// Starts at 10 so the InitialBetsRange(100) call from Start differs and runs.
    /// </summary>
    int currentRange = 10;

    private RBGameLogic gameLogic;
    private TripleWheelTimerLogic gameLogicTimer;

    int initialRange;
    public static int tripleRange;
    public static int pastRange;
    BingoAtlas bingoAtlas;
    public GameObject otherScript;

    private string _sceneLoaded = "RashiBday";

    [SerializeField] private Transform _initialTabPosition;

    [SerializeField] private Transform[] _tabPositions;

    private void Awake()
    {
        // otherScript must be assigned, or GetComponent on it throws before the controller lookup.
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(_sceneLoaded))
        {
            gameLogic = GameObject.FindWithTag("GameController").GetComponent<RBGameLogic>();
        }
        else
        {
            gameLogicTimer = GameObject.FindWithTag("GameController").GetComponent<TripleWheelTimerLogic>();
        }

    }

    void Start()
    {
        InitialBetsRange(100);
    }

    /// <summary>
    /// Nothing happens when range equals currentRange. Otherwise the controller gets
    /// changeNumberBG(0) and every RBBets gets 100 through changeBG, whatever range was passed.
    /// </summary>
    public void InitialBetsRange(int range)
    {
        if (currentRange != range)
        {
            pastRange = currentRange;
            currentRange = range;

            tripleRange = currentRange;
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(_sceneLoaded))
            {
                gameLogic.toggleBetsBasedOnBetPos();
                gameLogic.HideResult();
                gameLogic.changeNumberBG(0);
            }
            else
            {
                gameLogicTimer.toggleBetsBasedOnBetPos();
                gameLogicTimer.HideResult();
                gameLogicTimer.changeNumberBG(0);
            }
            changeBG(100);
        }
    }

    /// <summary>
    /// Maps the range to a tab by hundreds: 300 gives index 3 and _tabPositions[2], while a range
    /// below 100 asks for element -1 and throws. The tab moves even when the range is unchanged,
    /// and only with the RashiBday controller.
    /// </summary>
    public void BetNumbersRange(int range)
    {
        int index = range / 100;
        if (gameLogic != null)
        {
            gameLogic.SetTabPosition(_tabPositions[index - 1]);
        }

        if (currentRange != range)
        {
            pastRange = currentRange;
            currentRange = range;
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(_sceneLoaded))
            {
                gameLogic.changeNumberBG(currentRange);
            }
            else
            {
                gameLogicTimer.changeNumberBG(currentRange);
            }
            changeBG(currentRange);
            tripleRange = currentRange;
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(_sceneLoaded))
            {
                gameLogic.toggleBetsBasedOnBetPos();
                gameLogic.HideResult();
            }
            else
            {
                gameLogicTimer.toggleBetsBasedOnBetPos();
                gameLogicTimer.HideResult();
            }
        }
    }

    public void SetBetRange(Transform btnTransform, int range)
    {
        BetNumbersRange(range);
    }

    /// <summary>
    /// Every numberbg entry needs an RBBets component.
    /// </summary>
    public void changeBG(int num)
    {
        for (int i = 0; i < numberbg.Length; i++)
        {
            numberbg[i].GetComponent<RBBets>().ComboBet = num;
        }
    }
}
