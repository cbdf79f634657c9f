/*
 * Displays a wheel result: the number goes into resultsLabel, an indented copy goes into
 * presultsLabel, a marker is spawned over the matching cell and the cell's sound is played. Start
 * caches cells from numParent's children and clips from Resources/AudioClips, so it must run
 * before ShowNumber. ClearBet destroys the markers and blanks resultsLabel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TripleResults : MonoBehaviour
{

    public Transform resultsAnim;
    public Transform numParent;

    public Transform[] allNumbers;
    public AudioClip[] allAudioClips;
    public TripleWheelBets[] allBetsInfo;

    public Text resultsLabel;
    public Text resultsLabel2;
    public Text resultsLabel3;
    public string presultsLabel = "";

    private List<Transform> allResults;

    private ArrayList redNums = new ArrayList();
    private ArrayList blackNums = new ArrayList();

    private Dictionary<string, AudioClip> allClips;

    // Use this for initialization
    void Start()
    {
        allNumbers = new Transform[numParent.childCount];
        allBetsInfo = new TripleWheelBets[numParent.childCount];

        for (int i = 0; i < allNumbers.Length; i++)
        {
            allNumbers[i] = numParent.GetChild(i);
            allBetsInfo[i] = numParent.GetChild(i).GetComponent<TripleWheelBets>();
        }


        allResults = new List<Transform>();
        allClips = new Dictionary<string, AudioClip>();

        allAudioClips = Resources.LoadAll<AudioClip>("AudioClips");
        for (int i = 0; i < allAudioClips.Length; i++)
        {
            allClips.Add(allAudioClips[i].name, allAudioClips[i]);
        }
    }


    public void ShowNumber(int num, string spaces, int wheelNumber)
    {
        // The indentation places each colour group in its own column: red gets none, black four
        // spaces, and 37 or any other number eight spaces, each ending in a newline.
        if (redNums.Contains(num))
        {
            resultsLabel.text = num+"";
            presultsLabel = num + "\n";
        }
        else if (blackNums.Contains(num))
        {
            resultsLabel.text = num + "";
            presultsLabel = "    " + num + "\n";
        }
        else if (num == 37)
        {
            // 37 is displayed as "00", which gives presultsLabel "        00\n".
            resultsLabel.text = "00";
            presultsLabel = "        00\n";
        }
        else
        {
            resultsLabel.text = num + "";
            presultsLabel = "        " + num + "\n";
        }

        Transform res = Instantiate(resultsAnim);
        // After reparenting, local scale and rotation are reset and the marker is moved to the
        // cell's world position. num must be a valid index into allNumbers.
        res.SetParent(GameObject.Find("BetRegion").transform);
        res.transform.localScale = new Vector3(1f, 1f, 1f);
        res.transform.localEulerAngles = new Vector3(0, 0, 0);
        res.GetComponentInChildren<Transform>().localScale = new Vector3(1f, 1f, 1f);
        res.GetComponentInChildren<Transform>().localEulerAngles = new Vector3(0, 0, 0);
        res.transform.position = allNumbers[num].position;
        allResults.Add(res);

        Debug.Log("called show number class method");
        // Needs a loaded clip named exactly like the cell, otherwise the lookup throws.
        GetComponent<AudioSource>().clip = allClips[allNumbers[num].name];
        GetComponent<AudioSource>().Play();
    }


    public void ClearBet()
    {
        for (int i = 0; i < allResults.Count; i++)
        {
            Destroy(allResults[i].gameObject);
        }
        allResults.Clear();

        // Only resultsLabel is blanked, so presultsLabel keeps the last result.
        resultsLabel.text = "";
        Debug.Log("called show number clear method");
    }
}
