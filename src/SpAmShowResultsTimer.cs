/*
 * Shows each round's winning number on a roulette-style board. The number is coloured by red/black
 * membership in the results label, a marker animation is spawned over the matching board cell, and
 * that number's sound clip is played. Start must run before ShowNumber, because it caches the
 * board cells from numParent's children and loads every clip under Resources/AudioClips into a
 * name-keyed lookup. ClearBet removes the round's markers. ShowPastResult only redraws the label,
 * and fills the colour lists itself if they are still empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;

public class SpAmShowResultsTimer : MonoBehaviour
{
    

    public Transform resultsAnim;
    public Transform numParent;

    public Transform[] allNumbers;
    public AudioClip[] allAudioClips;
    public SpAmAllBetsTimer[] allBetsInfo;

    public Text resultsLabel;
    public string previewsResult = "";

    private List<Transform> allResults;

    private ArrayList redNums = new ArrayList();
    private ArrayList blackNums = new ArrayList();

    private Dictionary<string, AudioClip> allClips;

    public bool isAnim = false;
    /// <summary>
    /// Standard roulette colours for 1 to 36. Any number in neither list, such as 0, falls to the
    /// green branches.
    /// </summary>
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

    // Use this for initialization
    void Start()
    {
        initRedBlackList();
        allNumbers = new Transform[numParent.childCount];
        allBetsInfo = new SpAmAllBetsTimer[numParent.childCount];

        // Cell i is child i of numParent, so a result number is also the index of its cell.
        for (int i = 0; i < allNumbers.Length; i++)
        {
            allNumbers[i] = numParent.GetChild(i);
            allBetsInfo[i] = numParent.GetChild(i).GetComponent<SpAmAllBetsTimer>();
        }


        allResults = new List<Transform>();
        allClips = new Dictionary<string, AudioClip>();

        allAudioClips = Resources.LoadAll<AudioClip>("AudioClips");
        for (int i = 0; i < allAudioClips.Length; i++)
        {
            // Dictionary.Add throws if two loaded clips share a name.
            allClips.Add(allAudioClips[i].name, allAudioClips[i]);
        }
    }

    //called when game result comes
    public void ShowNumber(int num, string spaces, int wheelNumber)
    {
        // Example: 7 is red, so the label becomes "<color=#ff0000ff>7</color>" followed by two
        // spaces, and previewsResult gets the same text with one space.
        if (redNums.Contains(num))
        {
            Debug.Log("Red");
            resultsLabel.text = string.Format("<color=#ff0000ff>{0}</color>  ", num);
            previewsResult = string.Format("<color=#ff0000ff>{0}</color> ", num);
        }
        else if (blackNums.Contains(num))
        {
            Debug.Log("Black");
            resultsLabel.text = string.Format("<color=#B2BEB5>{0}</color>  ", num);
            previewsResult = string.Format("<color=#B2BEB5>{0}</color> ", num);
        }
        else if (num == 37)
        {
            resultsLabel.text = "<color=7CFC00>00</color>  ";
            previewsResult = "<color=7CFC00>00</color> ";
        }
        else
        {
            resultsLabel.text = string.Format("<color=#7CFC00>{0}</color>  ", num);
            previewsResult = string.Format("<color=#7CFC00>{0}</color> ", num);
        }

       



        Transform res = Instantiate(resultsAnim);
        // SetParent keeps world scale by default, so local scale and rotation are reset
        // afterwards, and the world position is then set to the cell's.
        res.SetParent(GameObject.Find("BetRegion").transform); ;
        res.transform.localScale = new Vector3(1f, 1f, 1f);
        res.transform.localEulerAngles = new Vector3(0, 0, 0);
        // GetComponentInChildren searches the object itself first, so these two lines act on res's
        // own Transform.
        res.GetComponentInChildren<Transform>().localScale = new Vector3(1f, 1f, 1f);
        res.GetComponentInChildren<Transform>().localEulerAngles = new Vector3(0, 0, 0);
        // num must be below numParent's child count, or this indexing throws.
        res.transform.position = allNumbers[num].position;
        allResults.Add(res);

        // Throws KeyNotFoundException if no loaded clip has the cell's name.
        GetComponent<AudioSource>().clip = allClips[allNumbers[num].name];
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = false;

        // isAnim stays true until ClearBet resets it.
        isAnim = true;
    }

    //Callend on reset round
    public void ClearBet()
    {
        for (int i = 0; i < allResults.Count; i++)
        {
            Destroy(allResults[i].gameObject);
        }
        allResults.Clear();
        resultsLabel.text = "";

        isAnim = false;
    }


    public void ShowPastResult(int num)
    {
        // Start may not have run yet, so the colour lists are built here if they are empty.
        if (redNums.Count == 0)
        {
            initRedBlackList();
        }
        if (redNums.Contains(num))
        {
            Debug.Log("Red");
            resultsLabel.text = string.Format("<color=#ff0000ff>{0}</color>  ", num);
            previewsResult = string.Format("<color=#ff0000ff>{0}</color> ", num);
        }
        else if (blackNums.Contains(num))
        {
            Debug.Log("Black");
            resultsLabel.text = string.Format("<color=#B2BEB5>{0}</color>  ", num);
            previewsResult = string.Format("<color=#B2BEB5>{0}</color> ", num);
        }
        else if (num == 37)
        {
            resultsLabel.text = "<color=7CFC00>00</color>  ";
            previewsResult = "<color=7CFC00>00</color> ";
        }
        else
        {
            resultsLabel.text = string.Format("<color=#7CFC00>{0}</color>  ", num);
            previewsResult = string.Format("<color=#7CFC00>{0}</color> ", num);
        }
    }
}
