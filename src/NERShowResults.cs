/*
 * Shows the winning roulette number by colouring the label as red, black or other, placing a
 * result marker over that number on the table and playing the clip named after its spot. Start
 * builds the colour lists, indexes the table's number children by position and loads every clip
 * under Resources/AudioClips into a name-keyed map. ShowNumber relies on all three. ClearBet
 * destroys the markers ShowNumber created and empties the label.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;
using UnityEngine.SceneManagement;
using Sfs2X.Requests;
using System.Collections.Generic;
using System.Linq;

public class NERShowResults : MonoBehaviour
{
    public Transform resultsAnim;
    public Transform numParent;
    public Transform[] allNumbers;
    public AudioClip[] allAudioClips;
    public NERAllBets[] allBetsInfo;
    public Text resultsLabel;
    public Transform placement;
    private ArrayList redNums = new ArrayList();
    private ArrayList blackNums = new ArrayList();

    private LinkedList<string> rs = new LinkedList<string>();


    public string previewsResult = "";

    private List<Transform> allResults;
    private Dictionary<string, AudioClip> allClips;
    public bool isAnim;

    /// <summary>
    /// Holds 18 red and 18 black numbers; any number in neither list, such as 0, takes the third
    /// colour branch in ShowNumber.
    /// </summary>
    private void initRedBlackList()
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
        // Both arrays are sized and filled from numParent's children in order, so child i must be
        // the spot for number i, because ShowNumber looks spots up as allNumbers[num].
        allNumbers = new Transform[numParent.childCount];
        allBetsInfo = new NERAllBets[numParent.childCount];

        for (int i = 0; i < allNumbers.Length; i++)
        {
            allNumbers[i] = numParent.GetChild(i);
            allBetsInfo[i] = numParent.GetChild(i).GetComponent<NERAllBets>();
        }

        allResults = new List<Transform>();
        allClips = new Dictionary<string, AudioClip>();
        // Clip names become dictionary keys, so two clips with the same name make Add throw.
        allAudioClips = Resources.LoadAll<AudioClip>("AudioClips");
        for (int i = 0; i < allAudioClips.Length; i++)
        {
            allClips.Add(allAudioClips[i].name, allAudioClips[i]);
        }
    }

    public void ShowNumber(int num, string spaces, int wheelNumber)
    {
        if (redNums.Contains(num))
        {
            // The red branch appends to the label text, while the black and other branches replace
            // it; previewsResult always holds only the latest number followed by a newline.
            resultsLabel.text += "<color=#ff0000ff>" + num.ToString() + "</color>";
            previewsResult = "<color=#ff0000ff>" + num.ToString() + "</color>" + "\n";
        }
        else if (blackNums.Contains(num))
        {
            resultsLabel.text = num.ToString();
            previewsResult = "       " + num.ToString() + "\n";
        }
        else
        {
            resultsLabel.text = "<color=#11F02EFF>" + num.ToString() + "</color>";
            previewsResult = "<color=#11F02EFF>" + "   " + num.ToString() + "</color>" + "\n";
        }

        // The marker is parented under placement with unit scale and zero rotation, then moved to
        // the world position of the winning number's spot.
        Transform trResult = Instantiate(resultsAnim);
        trResult.parent = placement;
        trResult.transform.localScale = new Vector3(1, 1, 1);
        trResult.transform.localEulerAngles = new Vector3(0, 0, 0);
        trResult.GetComponentInChildren<Transform>().localScale = new Vector3(1, 1, 1);
        trResult.GetComponentInChildren<Transform>().localEulerAngles = new Vector3(0, 0, 0);
        trResult.transform.position = allNumbers[num].position;
        allResults.Add(trResult);
        // The clip is looked up by the spot's object name, so a spot with no matching clip under
        // AudioClips makes this lookup throw.
        GetComponent<AudioSource>().clip = allClips[allNumbers[num].name];
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = false;
        isAnim = true;

    }

    /// <summary>
    /// Only markers recorded in allResults are destroyed, and previewsResult keeps its last value.
    /// </summary>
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
}
