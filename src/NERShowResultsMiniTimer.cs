/*
 * Displays a roulette spin result. The number label is coloured red, plain black or green by
 * checking two fixed lists. A marker is placed over the board square for that number, and a clip
 * named after that square is played. Start must run before ShowNumber, because it fills the colour
 * lists, indexes the children of numParent by position and keys the loaded clips by name. ClearBet
 * destroys the markers, blanks the label and clears isAnim.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NERShowResultsMiniTimer : MonoBehaviour
{
    public Transform resultsAnim;

    public Transform numParent;

    public Transform[] allNumbers;

    public AudioClip[] allAudioClips;

    public NERAllBetsMiniTimer[] allBetsInfo;

    public Text resultsLabel;

    public Transform placement;

    public string previewsResult = "";

    /// <summary>
    /// These lists hold boxed ints, and Contains compares by value, so int lookups match. Any
    /// number in neither list, such as 0, falls through to the green branch.
    /// </summary>
    ArrayList redNums = new ArrayList();
    ArrayList blackNums = new ArrayList();

    List<Transform> allResults;

    Dictionary<string, AudioClip> allClips;

    public bool isAnim;

    void initRedBlackList()
    {
        redNums.Add(1);
        redNums.Add(3);
        redNums.Add(5);
        redNums.Add(7);
        redNums.Add(9);
        redNums.Add(12);
        redNums.Add(14);
        redNums.Add(16);
        redNums.Add(18);
        redNums.Add(19);
        redNums.Add(21);
        redNums.Add(23);
        redNums.Add(25);
        redNums.Add(27);
        redNums.Add(30);
        redNums.Add(32);
        redNums.Add(34);
        redNums.Add(36);


        blackNums.Add(2);
        blackNums.Add(4);
        blackNums.Add(6);
        blackNums.Add(8);
        blackNums.Add(10);
        blackNums.Add(11);
        blackNums.Add(13);
        blackNums.Add(15);
        blackNums.Add(17);
        blackNums.Add(20);
        blackNums.Add(22);
        blackNums.Add(24);
        blackNums.Add(26);
        blackNums.Add(28);
        blackNums.Add(29);
        blackNums.Add(31);
        blackNums.Add(33);
        blackNums.Add(35);

    }

    void Start()
    {
        initRedBlackList();

        // Each array slot matches a child's position under numParent, so ShowNumber treats child x
        // as the square for number x.
        allNumbers = new Transform[numParent.childCount];
        allBetsInfo = new NERAllBetsMiniTimer[numParent.childCount];
        for (int x = 0; x < allNumbers.Length; x++)
        {
            allNumbers[x] = numParent.GetChild(x);
            allBetsInfo[x] = numParent.GetChild(x).GetComponent<NERAllBetsMiniTimer>();
        }

        allResults = new List<Transform>();
        allClips = new Dictionary<string, AudioClip>();
        allAudioClips = Resources.LoadAll<AudioClip>("AudioClips");

        for (int x = 0; x < allAudioClips.Length; x++)
        {
            // Dictionary.Add throws if two loaded clips share the same name.
            allClips.Add(allAudioClips[x].name, allAudioClips[x]);
        }
    }

    /// <summary>
    /// num must be less than numParent.childCount. The AudioClips folder must also hold a clip
    /// named exactly like that child, or the lookup throws.
    /// </summary>
    public void ShowNumber(int num, string spaces, int wheelNumber)
    {
        if (redNums.Contains(num))
        {
            resultsLabel.text = "<color=#ff0000ff>" + num + "</color>";
            previewsResult = "<color=#ff0000ff>" + num + "</color>\n";
        }
        else if (blackNums.Contains(num))
        {
            resultsLabel.text = "" + num + "";
            // previewsResult pads the number and ends with a newline. For example, black 8 gives
            // five spaces, then "8\n".
            previewsResult = "     " + num + "\n";
        }
        else
        {
            resultsLabel.text = "<color=#11F02EFF>" + num + "</color>";
            previewsResult = "<color=#11F02EFF>   " + num + "</color>\n";
        }
        Transform tempTrans = Instantiate(resultsAnim);
        // Assigning the parent keeps the world position, so local scale and rotation are reset
        // before the marker is moved onto the square.
        tempTrans.parent = placement;
        tempTrans.transform.localScale = new Vector3(1f, 1f, 1f);
        tempTrans.transform.localEulerAngles = new Vector3(0, 0, 0);
        tempTrans.GetComponentInChildren<Transform>().localScale = new Vector3(1f, 1f, 1f);
        tempTrans.GetComponentInChildren<Transform>().localEulerAngles = new Vector3(0, 0, 0);

        tempTrans.transform.position = allNumbers[num].position;

        allResults.Add(tempTrans);


        GetComponent<AudioSource>().clip = allClips[allNumbers[num].name];
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = false;
        // isAnim stays true until ClearBet resets it.
        isAnim = true;
    }

    public void ClearBet()
    {
        for (int x = 0; x < allResults.Count; x++)
        {
            Destroy(allResults[x].gameObject);
        }
        allResults.Clear();

        resultsLabel.text = "";
        isAnim = false;
    }

    /// <summary>
    /// Only the label and previewsResult are updated here, with no marker, no sound and no change
    /// to isAnim.
    /// </summary>
    public void ShowPastResult(int num)
    {
        if (redNums.Contains(num))
        {
            resultsLabel.text = "<color=#ff0000ff>" + num + "</color>";
            previewsResult = "<color=#ff0000ff>" + num + "</color>\n";
        }
        else if (blackNums.Contains(num))
        {
            resultsLabel.text = "" + num + "";
            previewsResult = "     " + num + "\n";
        }
        else
        {
            resultsLabel.text = "<color=#11F02EFF>" + num + "</color>";
            previewsResult = "<color=#11F02EFF>   " + num + "</color>\n";
        }
    }

}
