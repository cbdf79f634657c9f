/*
 * Shows up to three reel results per round. Each one is set in its own text label, announced by
 * audio, and marked by a spawned animation above the matching number on the board. ClearBet moves
 * the round into three history columns, newest first, coloring red numbers. It then destroys the
 * markers and resets the round. The index of a result number is the index of its child under
 * numParent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class TW_ShowResults : MonoBehaviour
{
    /// <summary>
    /// There is one history list per reel, each entry being one round's formatted text plus a
    /// newline. Entries are added and removed together, so the lists stay the same length.
    /// </summary>
    private ArrayList storeResult_0 = new ArrayList();
    private ArrayList storeResult_1 = new ArrayList();
    private ArrayList storeResult_2 = new ArrayList();


    [Serializable]
    public class ShowResultsUI
    {
        public int prevMsgCount;
        public string tempWinResult;
        public string[] tempShowresult = new string[3];
        public Text[] winResultUITxt = new Text[3];
        public Text[] prevResultUITxt = new Text[3];
        public Transform resultsAnim;
        public Transform numParent;
        public Transform[] allNumbers;
        public TW_AllBetsButton[] allBetsInfo;
    }

    /// <summary>
    /// Awake assigns this, so the last instance awakened is the one reachable here.
    /// </summary>
    public static TW_ShowResults Instance;

    [SerializeField]
    private Transform ResultShowparentGo;
    private List<Transform> allResults;
    public ShowResultsUI showResultsUI;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Constraints.initAudio();
        Constraints.audioSource = GetComponent<AudioSource>();
        // Child n of numParent stands for result number n. allBetsInfo holds the TW_AllBetsButton
        // on each child.
        showResultsUI.allNumbers = new Transform[showResultsUI.numParent.childCount];
        showResultsUI.allBetsInfo = new TW_AllBetsButton[showResultsUI.numParent.childCount];
        for (int i = 0; i < showResultsUI.allNumbers.Length; i++)
        {
            showResultsUI.allNumbers[i] = showResultsUI.numParent.GetChild(i);
            showResultsUI.allBetsInfo[i] = showResultsUI.numParent.GetChild(i).GetComponent<TW_AllBetsButton>();
        }

        showResultsUI.prevMsgCount = 0;
        allResults = new List<Transform>();
    }


    /// <summary>
    /// The first argument left at -1 picks the reel being reported. Call it with reel1 alone, then
    /// with reel1 and reel2, then with all three. Numbers below 10 get two spaces: after for reel
    /// 1, before for the others. For example, 7, 5 and 23 build tempWinResult as "7  \t  5\t23".
    /// </summary>
    public void GetResultToShowOnText(int reel1 = -1, int reel2 = -1, int reel3 = -1)
    {
        string res0 = "";
        if (reel1 < 10)
        {
            res0 = reel1.ToString() + "  ";
        }
        else
        {
            res0 = reel1.ToString();
        }
        string res1 = "";
        if (reel2 < 10)
        {
            res1 = "  " + reel2.ToString();
        }
        else
        {
            res1 = reel2.ToString();
        }
        string res2 = "";
        if (reel3 < 10)
        {
            res2 = "  " + reel3.ToString();
        }
        else
        {
            res2 = reel3.ToString();
        }
        if (reel2 == -1)
        {
            Constraints.PlayAudioClip(showResultsUI.allNumbers[reel1].name);
            showResultsUI.winResultUITxt[0].text = res0;
            showResultsUI.tempWinResult += res0 + "\t";
        }
        else if (reel3 == -1)
        {
            Constraints.PlayAudioClip(showResultsUI.allNumbers[reel2].name);
            showResultsUI.winResultUITxt[1].text = res1;
            showResultsUI.tempWinResult += res1 + "\t";
        }
        else
        {
            Constraints.PlayAudioClip(showResultsUI.allNumbers[reel3].name);
            showResultsUI.winResultUITxt[2].text = res2;
            showResultsUI.tempWinResult += res2;
        }



        // The marker is parented under ResultShowparentGo, placed 0.02 above the highest reel
        // given, and tracked in allResults so ClearBet can destroy it.
        Transform animObj = Instantiate(showResultsUI.resultsAnim);
        animObj.SetParent(ResultShowparentGo);
        animObj.transform.localEulerAngles = new Vector3(0, 0, 0);
        animObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        if (reel3 > -1)
        {
            animObj.transform.position = new Vector3(showResultsUI.allNumbers[reel3].position.x, showResultsUI.allNumbers[reel3].position.y + 0.02f, showResultsUI.allNumbers[reel3].position.z);
        }
        else if (reel2 > -1)
        {
            animObj.transform.position = new Vector3(showResultsUI.allNumbers[reel2].position.x, showResultsUI.allNumbers[reel2].position.y + 0.02f, showResultsUI.allNumbers[reel2].position.z);
        }
        else
        {
            animObj.transform.position = new Vector3(showResultsUI.allNumbers[reel1].position.x, showResultsUI.allNumbers[reel1].position.y + 0.02f, showResultsUI.allNumbers[reel1].position.z);
        }

        allResults.Add(animObj);

    }

    /// <summary>
    /// Splits the round's tab-separated results and re-pads each one: " 7 " for the first, "  7"
    /// for the others. Red numbers are wrapped in a rich-text color tag. int.Parse ignores the
    /// surrounding spaces, so "  5" reads as 5.
    /// </summary>
    void ShowColorResult(string winResult)
    {
        string[] res = Regex.Split(winResult, "\t");

        int num = -1;
        //show result with color code
        string resultToShow = "";
        int i = 0;
        // Clearing all three slots first leaves unused slots blank when a round has fewer results.
        for (int j = 0; j < showResultsUI.tempShowresult.Length; j++)
        {
            showResultsUI.tempShowresult[j] = "";
        }
        foreach (var a in res)
        {
            num = int.Parse(a);
            if (i == 0 && num < 10)
            {
                resultToShow = " " + num + " ";
            }
            else if (i == 1 && num < 10)
            {
                resultToShow = "  " + num;
            }
            else if (i == 2 && num < 10)
            {
                resultToShow = "  " + num;
            }
            else
                resultToShow = num.ToString();

            if (Constraints.redNums.Contains(num))
            {
                showResultsUI.tempShowresult[i] = "<color=#ff0000ff>" + resultToShow + "</color>";
            }
            else if (Constraints.blackNums.Contains(num))
            {
                showResultsUI.tempShowresult[i] = resultToShow;
            }
            else if (num == 37)
            {
                showResultsUI.tempShowresult[i] = "00";
            }
            else
            {
                showResultsUI.tempShowresult[i] = resultToShow;
            }
            i++;
        }
    }

    public void AddPreviousResultToText()
    {
        // Once prevMsgCount passes 20, the oldest entry of each column is dropped and the count is
        // lowered by one.
        if (showResultsUI.prevMsgCount > 20)
        {
            storeResult_0.RemoveRange(0, 1);
            storeResult_1.RemoveRange(0, 1);
            storeResult_2.RemoveRange(0, 1);
            showResultsUI.prevMsgCount--;
        }

        // A round is recorded only if reel 1 produced text in it.
        if (showResultsUI.winResultUITxt[0].text.Length > 0)
        {
            ShowColorResult(showResultsUI.tempWinResult);
            storeResult_0.Add(showResultsUI.tempShowresult[0] + "\n");
            storeResult_1.Add(showResultsUI.tempShowresult[1] + "\n");
            storeResult_2.Add(showResultsUI.tempShowresult[2] + "\n");
        }

        for (int i = 0; i < showResultsUI.prevResultUITxt.Length; i++)
        {
            showResultsUI.prevResultUITxt[i].text = "";
        }

        // Each pass prepends an entry, so the newest ends up on top. For example, entries A and B
        // give "B\nA\n\n\n", since every pass also adds a trailing newline.
        for (int i = 0; i < storeResult_0.Count; i++)
        {
            showResultsUI.prevResultUITxt[0].text = storeResult_0[i] + showResultsUI.prevResultUITxt[0].text + "\n";
        }

        for (int i = 0; i < storeResult_1.Count; i++)
        {
            showResultsUI.prevResultUITxt[1].text = storeResult_1[i] + showResultsUI.prevResultUITxt[1].text + "\n";
        }

        for (int i = 0; i < storeResult_2.Count; i++)
        {
            showResultsUI.prevResultUITxt[2].text = storeResult_2[i] + showResultsUI.prevResultUITxt[2].text + "\n";
        }
        // Clearing the current labels starts the next round empty. It also stops a repeat call
        // from recording the same round twice.
        for (int i = 0; i < showResultsUI.winResultUITxt.Length; i++)
        {
            showResultsUI.winResultUITxt[i].text = "";
        }
    }

    public void ClearBet()
    {
        // The history must be recorded before tempWinResult is reset below, because
        // AddPreviousResultToText reads it.
        AddPreviousResultToText();
        TW_BallSpinManager.Instance.CommonDeactiveHilightUI();
        for (int i = 0; i < allResults.Count; i++)
        {
            Destroy(allResults[i].gameObject);
        }
        showResultsUI.tempWinResult = "";
        allResults.Clear();
    }

}
