/*
 * Marks drawn dice numbers on the table. Start gathers numParent's children as number spots, with
 * their DiceColorAllBets parts, and loads every clip under Resources/AudioClips into a lookup
 * keyed by clip name. ShowNumber writes a wheel's number to its label, drops a marker beside that
 * number's spot and plays the clip named after the spot. ClearBet destroys the markers and blanks
 * the labels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShowResults : MonoBehaviour
{
    public Transform resultsAnim;
    public Transform numParent;
    public Transform[] allNumbers;
    public AudioClip[] allAudioClips;
    public DiceColorAllBets[] allBetsInfo;
    public Text resultsLabel;
    public Text resultsLabel2;
    public Text resultsLabel3;

    private List<Transform> allResults;
    Dictionary<string, AudioClip> allClips;

    // Use this for initialization
    void Start()
    {
        allNumbers = new Transform[numParent.childCount];
        allBetsInfo = new DiceColorAllBets[numParent.childCount];
        // The child order under numParent sets the index, so a number n must be child n.
        for (int i = 0; i < allNumbers.Length; i++)
        {
            allNumbers[i] = numParent.GetChild(i);
            allBetsInfo[i] = numParent.GetChild(i).GetComponent<DiceColorAllBets>();
        }
        allResults = new List<Transform>();
        allClips = new Dictionary<string, AudioClip>();
        allAudioClips = Resources.LoadAll<AudioClip>("AudioClips");

        for (int i = 0; i < allAudioClips.Length; i++)
        {
            // Two clips with the same name would make Dictionary.Add throw.
            allClips.Add(allAudioClips[i].name, allAudioClips[i]);
        }
    }

    public void ShowNumber(int num, string spaces, int wheelNumber)
    {
        if (wheelNumber == 0)
        {
            // Wheels 0, 1 and 2 write to resultsLabel, resultsLabel2 and resultsLabel3; any other
            // wheel number only places a marker.
            if (num != 0)
                resultsLabel.text = num + "\n";
            else
                resultsLabel.text = num + "\n";
        }
        else if (wheelNumber == 1)
        {
            if (num != 0)
                resultsLabel2.text = num + "\n";
            else
                resultsLabel2.text = num + "\n";
        }
        else if (wheelNumber == 2)
        {
            if (num != 0)
                resultsLabel3.text = num + "\n";
            else
                resultsLabel3.text = num + "\n";
        }
        Transform result = Instantiate(resultsAnim);
        // Requires a scene object named "BetRegion". The marker is parented to it and then given
        // unit scale and zero rotation.
        result.parent = GameObject.Find("BetRegion").transform;
        result.transform.localScale = new Vector3(1f, 1f, 1f);
        result.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        result.GetComponentInChildren<Transform>().localScale = new Vector3(1f, 1f, 1f);
        result.GetComponentInChildren<Transform>().localEulerAngles = new Vector3(0f, 0f, 0f);

        // The marker is offset from the number's spot. The 0 spot uses a larger y offset (0.06
        // instead of 0.009).
        if (num != 0)
            result.transform.position = new Vector3(allNumbers[num].position.x - 2.9f, allNumbers[num].position.y + 0.009f, allNumbers[num].position.z + 4f);
        else
            result.transform.position = new Vector3(allNumbers[0].position.x - 2.9f, allNumbers[0].position.y + 0.06f, allNumbers[0].position.z + 4f);
        // Markers are kept so ClearBet can destroy them.
        allResults.Add(result);

        if (num != 0)
        {
            // Needs a clip whose name equals the number spot's object name; a missing key throws
            // KeyNotFoundException.
            GetComponent<AudioSource>().clip = allClips[allNumbers[num].name];
            GetComponent<AudioSource>().Play();
        }
    }

    public void ClearBet()
    {
        for (int i = 0; i < allResults.Count; i++)
        {
            Destroy(allResults[i].gameObject);
        }
        allResults.Clear();
        resultsLabel.text = "";
        resultsLabel2.text = "";
        resultsLabel3.text = "";
    }
}
