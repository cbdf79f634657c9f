/*
 * Shows each spin's winning number on the table. Start fills the red and black lists, takes one
 * pocket transform and DCAllBets component from each child of numParent, and loads every clip
 * under Resources/AudioClips keyed by clip name. ShowNumber must run after Start. It writes the
 * number to the label, builds a colour-indented line, places a marker over the pocket and plays
 * that pocket's clip. ClearBet removes the markers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class DCShowResults : MonoBehaviour {

    public Transform resultsAnim;
    public Transform numParent;
    public Transform[] allNumbers;
    public AudioClip[] allAudioClips;
    public DCAllBets[]allBetsInfo;
    private List<Transform> allResults;
    public Text resultsLabel;
    Dictionary<string, AudioClip> allClips;
    public string presultsLabel = "";

    public Text resultsLabel2;
    public Text resultsLabel3;

    /// <summary>
    /// The lists hold boxed ints, and ArrayList.Contains compares with Equals, so an int argument
    /// still finds its match.
    /// </summary>
    ArrayList redNums = new ArrayList();
    ArrayList blackNums = new ArrayList();

    /// <summary>
    /// There are 18 red and 18 black numbers. 0 and 37 are in neither list, so ShowNumber handles
    /// them in its later branches.
    /// </summary>
    private void initRedBlackList()
    {
        //Red Pockets
        redNums.Add(1); redNums.Add(3); redNums.Add(5); redNums.Add(7); redNums.Add(9);
        redNums.Add(12); redNums.Add(14); redNums.Add(16); redNums.Add(18); redNums.Add(19);
        redNums.Add(21); redNums.Add(23); redNums.Add(25); redNums.Add(27); redNums.Add(30);
        redNums.Add(32); redNums.Add(34); redNums.Add(36);

        //Black Pockets
        blackNums.Add(2); blackNums.Add(4); blackNums.Add(6); blackNums.Add(8); blackNums.Add(10);
        blackNums.Add(11); blackNums.Add(13); blackNums.Add(15); blackNums.Add(17); blackNums.Add(20);
        blackNums.Add(22); blackNums.Add(24); blackNums.Add(26); blackNums.Add(28); blackNums.Add(29);
        blackNums.Add(31); blackNums.Add(33); blackNums.Add(35);
    }

    void Start () {
        initRedBlackList();

        // These arrays replace any values set in the Inspector. ShowNumber indexes allNumbers by
        // the winning number, so child i must be pocket i, and 37 needs a 38th child.
        allNumbers = new Transform[numParent.childCount];
        allBetsInfo = new DCAllBets[numParent.childCount];
        for (int i = 0; i < allNumbers.Length; i++)
        {
            allNumbers[i] = numParent.GetChild(i);
            allBetsInfo[i] = numParent.GetChild(i).GetComponent<DCAllBets>();
        }
        allResults = new List<Transform>();


        allClips = new Dictionary<string, AudioClip>();

        allAudioClips = Resources.LoadAll<AudioClip>("AudioClips");
        for (int i = 0; i < allAudioClips.Length; i++) {
            // Dictionary.Add throws ArgumentException if two clips share a name.
            allClips.Add(allAudioClips[i].name, allAudioClips[i]);
        }
	}

	public void ShowNumber(int num, String spaces, int wheelNumber)
    {
        if (redNums.Contains(num))
        {
            resultsLabel.text = num + "";
            // Indentation puts each colour in its own column. Red has no indent, black has four
            // spaces, and 00 or any other number has eight. For example, 2 gives "    2\n" and 0
            // gives "        0\n".
            presultsLabel = (num.ToString() + "\n");
        }
        else if (blackNums.Contains(num))
        {

            resultsLabel.text = num + "";
            presultsLabel = ("    " + num.ToString() + "\n");

        }
        else if (num == 37)
        {
            resultsLabel.text = "00";
            presultsLabel = ("        "+"00" + "\n");
        }
        else
        {
            resultsLabel.text = num + "";

            presultsLabel = ("        "+num.ToString() + "\n");
        }
        // The marker is parented under the object named BetRegion and has its scale and rotation
        // reset. It then moves to the pocket's world position and is stored so ClearBet can
        // destroy it.
        Transform result = Instantiate(resultsAnim) as Transform;
        result.SetParent(GameObject.Find("BetRegion").transform);
        result.transform.localScale = new Vector3(1F,1F, 1F);
        result.transform.localEulerAngles = new Vector3(0, 0, 0);
        result.GetComponentInChildren<Transform>().localScale = new Vector3(1F, 1F, 1F);
        result.GetComponentInChildren<Transform>().localEulerAngles = new Vector3(0, 0, 0);
        result.transform.position = allNumbers[num].position;
        allResults.Add(result);
        // The clip is found by the pocket transform's name. A KeyNotFoundException is thrown if no
        // loaded clip has that name.
        GetComponent<AudioSource>().clip = allClips[allNumbers[num].name];
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// This destroys every marker and blanks the label, but presultsLabel keeps its last value.
    /// </summary>
    public void ClearBet()
    {
        for (int i = 0; i < allResults.Count; i++) {
            Destroy(allResults[i].gameObject);
        }
        allResults.Clear();
        resultsLabel.text = "";
    }
}
