/*
 * Relabels the bet-position number cells and swaps their background sprite when a range of numbers
 * is chosen, then asks the scene's game controller to refresh bets and hide the last result. Awake
 * picks one of two controller components by scene name, and every method repeats that scene check
 * to call the matching one, so the other reference stays null. The active range is copied into
 * static fields, which can be read without an instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
//This script is used for changing positions of the bet pos with respected to range chosen and resultin log 


public class ChangeBetPositions : MonoBehaviour
{
    public Text[] lblContents;

    public GameObject[] numberbg;

    TripleWheelGameLogic gameLogic;
    TripleWheelTimerLogic gameLogicTimer;

    List<string> content = new List<string>();
    /// <summary>
    /// Starts at 10 rather than 0 so that the InitialBetsRange(0) call from Start passes the change
    /// check and runs the first layout.
    /// </summary>
    int currentRange = 10;

    private int initalRange;

    public static int tripleRange = 0;

    /// <summary>
    /// Holds the range that was active before the latest change.
    /// </summary>
    public static int pastRange;

    BingoAtlas bingoAtlas;

    public GameObject otherScript;

    void Awake()
    {
        bingoAtlas = otherScript.GetComponent<BingoAtlas>();
        if (Application.loadedLevelName.Equals("TripleWheel"))

        {
            gameLogic = GameObject.FindWithTag("GameController").GetComponent<TripleWheelGameLogic>();
        }
        else
        {
            gameLogicTimer = GameObject.FindWithTag("GameController").GetComponent<TripleWheelTimerLogic>();
        }
        
    }

    void Start()
    {
        InitialBetsRange(0);

    }

    public void InitialBetsRange(int range)
    {
        Debug.Log("called initail range : " + range);
        // Choosing the current range again does nothing, so labels and controllers are only
        // touched on a real change.
        if (currentRange != range)
        {
            pastRange = currentRange;
            currentRange = range;
            for (int i = range; i < lblContents.Length; i++)
            {
                // Pads to three digits for indices under 100: i=5 gives "005" and i=42 gives
                // "042". Only labels from index range upward are rewritten.
                if (i > 9)
                {
                    lblContents[i].text = "0" + i;
                }
                else
                {
                    lblContents[i].text = "00" + i;
                }
            }
            Debug.Log("calling inital betnumbers click" + pastRange + ":" + currentRange);
            tripleRange = currentRange;
            if (Application.loadedLevelName.Equals("TripleWheel"))
            {
                gameLogic.toggleBetsBasedOnBetPos();
                gameLogic.HideResult();
            }
            else
            {
                gameLogicTimer.toggleBetsBasedOnBetPos();
                gameLogicTimer.HideResult();
            }
            changeBG(0);
        }
    }
    public void BetNumbersRange(int range)
    {
        if (currentRange != range)
        {
            pastRange = currentRange;
            currentRange = range;
            if (Application.loadedLevelName.Equals("TripleWheel"))
            {
                gameLogic.changeNumberBG(currentRange);
            }
            else
            {

                gameLogicTimer.changeNumberBG(currentRange);
            }
            
            changeBG(currentRange);
            // Labels are offset by range: with range 100, label 0 reads "100" and label 9 reads
            // "109".
            for (int i = 0; i < lblContents.Length; i++)
            {
                lblContents[i].text = (i + range) + "";
            }
            tripleRange = currentRange;
            if (Application.loadedLevelName.Equals("TripleWheel"))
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


    public void changeBG(int num)
    {
        // Integer division maps each block of 100 to a sprite: 0 gives "BigBox1" and 250 gives
        // "BigBox3".
        num = num / 100;
        for (int i = 0; i < numberbg.Length; i++)
        {
            numberbg[i].GetComponent<Image>().sprite = bingoAtlas.GetSpriteOfName("BigBox" + (num + 1));
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
