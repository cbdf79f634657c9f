/*
 * Shows a spin's winning number on the table. Start indexes the number slots under numParent and
 * loads every audio clip into a name-keyed dictionary. ShowNumber sets the label and the history
 * text by colour, drops a result marker on the winning slot and plays that number's clip. ClearBet
 * destroys the markers. ShowNumber sets isAnim to true and ClearBet sets it back to false, and the
 * two methods share the allResults list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;


public class SpAm18TimerShowResults : MonoBehaviour
{

    /// <summary>
    /// ArrayList stores boxed ints, and Contains compares with Equals, so an int argument such as
    /// 12 still matches. Numbers in neither list fall through to the 19 check or the plain else
    /// branch.
    /// </summary>
    private ArrayList redNums = new ArrayList();
    private ArrayList blackNums = new ArrayList();
    public Transform resultsAnim;
    public Transform numParent;
    public Transform[] allNumbers;
    public AudioClip[] allAudioClips;
    public SpAm18TimerAllBets[] allBetsInfo;
    public Text resultsLabel;

    private List<Transform> allResults;

    private Dictionary<string, AudioClip> allClips;
    public string previewsResult = "";
    public bool isAnim = false;

    void initRedBlackList()
    {
        // Array has been used so that their availability in list could be determine
        redNums.Add(1);
        redNums.Add(3);
        redNums.Add(5);
        redNums.Add(7);
        redNums.Add(9);
        redNums.Add(12);
        redNums.Add(14);
        redNums.Add(16);
        redNums.Add(18);

        blackNums.Add(2);
        blackNums.Add(4);
        blackNums.Add(6);
        blackNums.Add(8);
        blackNums.Add(10);
        blackNums.Add(11);
        blackNums.Add(13);
        blackNums.Add(15);
        blackNums.Add(17);
    }


    void Start()
    {
        initRedBlackList();
        // Slot index equals child order, so ShowNumber's allNumbers[num] needs the child at index
        // num to be number num's slot, including index 19.
        allNumbers = new Transform[numParent.childCount];
        allBetsInfo = new SpAm18TimerAllBets[numParent.childCount];
        for (int i = 0; i < allNumbers.Length; i++)
        {
            allNumbers[i] = numParent.GetChild(i);
            allBetsInfo[i] = numParent.GetChild(i).GetComponent<SpAm18TimerAllBets>();
        }

        allResults = new List<Transform>();

        allClips = new Dictionary<string, AudioClip>();
        // Loads every clip under a Resources folder named AudioClips. Dictionary.Add throws if two
        // clips share a name.
        allAudioClips = Resources.LoadAll<AudioClip>("AudioClips");
        for (int i = 0; i < allAudioClips.Length; i++)
        {
            allClips.Add(allAudioClips[i].name, allAudioClips[i]);
        }
    }


    //Set and display the result number
    public void ShowNumber(int num, string spaces, int wheelNumber)
    {

        if (redNums.Contains(num))
        {
            resultsLabel.text = " " + num.ToString();
            // A red number is wrapped in a rich-text colour tag, so 3 gives the label " 3" and the
            // history "<color=#ff0000ff>3</color>\n". Black numbers are padded with spaces
            // instead.
            previewsResult = "<color=#ff0000ff>" + num.ToString() + "</color>\n";
        }
        else if (blackNums.Contains(num))
        {
            resultsLabel.text = " " + num.ToString();
            previewsResult = "     " + num.ToString() + "\n";
        }
        else if (num == 19)
        {
            resultsLabel.text = " 00";
            previewsResult = "         00\n";
        }
        else
        {
            resultsLabel.text = num.ToString();
            previewsResult = "         " + num.ToString() + "\n";
        }

        Transform tempTransform = Instantiate(resultsAnim);
        // The parent is looked up by name on every call. Scale and rotation are reset after
        // parenting so the marker keeps its own size and orientation.
        tempTransform.SetParent(GameObject.Find("BetRegion").transform);
        tempTransform.transform.localScale = new Vector3(1f, 1f, 1f);
        tempTransform.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        tempTransform.GetComponentInChildren<Transform>().localScale = new Vector3(1f, 1f, 1f);
        tempTransform.GetComponentInChildren<Transform>().localEulerAngles = new Vector3(0f, 0f, 0f);
        // Moves the marker in world space onto the winning slot.
        tempTransform.transform.position = allNumbers[num].position;
        allResults.Add(tempTransform);

        if (num == 19)
        {
            // The 19 slot takes its sound from the clip named "37". Every other number uses the
            // clip whose name equals its slot object's name, and a missing key throws
            // KeyNotFoundException.
            GetComponent<AudioSource>().clip = allClips["37"];
        }
        else
        {
            GetComponent<AudioSource>().clip = allClips[allNumbers[num].name];
        }

        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = false;
        isAnim = true;
    }

    public void ClearBet()
    {
        // Destroys every marker created since the last clear, then empties the list so the next
        // round starts fresh.
        for (int i = 0; i < allResults.Count; i++)
        {
            Destroy(allResults[i].gameObject);
        }
        allResults.Clear();
        resultsLabel.text = "";
        isAnim = false;

    }
}
