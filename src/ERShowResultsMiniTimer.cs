/*
 * Displays a roulette result as a coloured number label, a marker placed on the winning number and
 * that number's sound. Awake fills the red and black lists. Start indexes the children of
 * numParent by child position and loads every clip from Resources/AudioClips keyed by name.
 * ShowNumber formats the number, spawns a resultsAnim copy at allNumbers[num] and plays the clip
 * named after that child. ClearBet destroys the spawned markers and blanks the label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 
public class ERShowResultsMiniTimer : MonoBehaviour
{
#pragma warning disable 0649

    public Transform resultsAnim;
    public Transform numParent;
    public Transform[] allNumbers;
    public AudioClip[] allAudioClips;
    public ERAllBetsMiniTimer[] allBetsInfo;

    public Text resultsLabel;
    public string previewsResult = "";

    private List<Transform> allResults;
    private Dictionary<string, AudioClip> allClips;
    private ArrayList redNums = new ArrayList();
    private ArrayList blackNums = new ArrayList();
    public bool isAnim;
#pragma warning restore 0649

    /// <summary>
    /// The eighteen red and eighteen black numbers of a roulette wheel; any other value, such as 0,
    /// falls to the third colour branch in ShowNumber.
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

        // Black Numbers..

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

    private void Awake()
    {
        initRedBlackList();
    }

    void Start()
    {
        // Rebuilt from numParent's children, replacing inspector contents, so child i must be the
        // spot for number i for ShowNumber's indexing to land correctly.
        allNumbers = new Transform[numParent.childCount];
        allBetsInfo = new ERAllBetsMiniTimer[numParent.childCount];
        for (int i = 0; i < allNumbers.Length; i++)
        {
            allNumbers[i] = numParent.GetChild(i);
            allBetsInfo[i] = numParent.GetChild(i).GetComponent<ERAllBetsMiniTimer>();
        }
        allResults = new List<Transform>();
        allClips = new Dictionary<string, AudioClip>();
        allAudioClips = Resources.LoadAll<AudioClip>("AudioClips");
        for (int i = 0; i < allAudioClips.Length; i++)
        {
            // Clip names must be unique or Add throws, and each numParent child name needs a clip
            // for ShowNumber.
            allClips.Add(allAudioClips[i].name, allAudioClips[i]);
        }
    }
   
    public void ShowNumber(int num, string spaces, int wheelNumber) {

        // Example: 7 is red, so the label becomes a red-tagged 7 and previewsResult one red line;
        // 0 is in neither list and gets the other colour tag with three leading spaces.
        if (redNums.Contains(num))
        {
            resultsLabel.text = "<color=#ff0000ff>" + num.ToString() + "</color>";
            previewsResult = "<color=#ff0000ff>" + num.ToString() + "</color>" + "\n";
        } else if (blackNums.Contains(num)) {
            // Black numbers stay untagged and are padded with seven spaces in previewsResult.
            resultsLabel.text = ((int)num).ToString();
            previewsResult = "       " + num.ToString() + "\n";
        } else {
            resultsLabel.text = "<color=#11F02EFF>" + num.ToString() + "</color>";
            previewsResult = "<color=#11F02EFF>   " + num.ToString() + "</color>" + "\n";
        }

        Transform resAnim = Instantiate(resultsAnim) as Transform;
        // Requires an object named BetRegion; markers are parented there and reset to unit scale
        // and zero rotation before being moved onto the number.
        resAnim.parent = GameObject.Find("BetRegion").transform;
        resAnim.transform.localScale = new Vector3(1f, 1f, 1f);
        resAnim.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        resAnim.GetComponentInChildren<Transform>().localScale = new Vector3(1f, 1f, 1f);
        resAnim.GetComponentInChildren<Transform>().localEulerAngles = new Vector3(0f, 0f, 0f);
        // num must lie within numParent's child count, or this index throws.
        resAnim.transform.position = allNumbers[num].position;
        allResults.Add(resAnim);
        // Looks up the clip by the child's name, so a child without a same-named clip throws
        // KeyNotFoundException.
        GetComponent<AudioSource>().clip = allClips[allNumbers[num].name];
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = false;
        isAnim = true;
    }

    /// <summary>
    /// Destroys every marker ShowNumber spawned since the last clear and resets isAnim.
    /// </summary>
    public void ClearBet() {

        for (int i = 0; i < allResults.Count; i++)
        {
            Destroy(allResults[i].gameObject);
        }
        allResults.Clear();
        resultsLabel.text = "";
        isAnim = false;
    }

    /// <summary>
    /// Same colour formatting as ShowNumber, but with no marker or sound.
    /// </summary>
    public void ShowPastResult(int num)
    {
        Debug.Log("show numebr for timer result :" + num.ToString());
        Debug.Log("..redNums : " + redNums.Contains(num));
        if (redNums.Contains(num))
        {
            resultsLabel.text = "<color=#ff0000ff>" + num.ToString() + "</color>";
            previewsResult = "<color=#ff0000ff>" + num.ToString() + "</color>" + "\n";
        }
        else if (blackNums.Contains(num))
        {
            resultsLabel.text = ((int)num).ToString();
            previewsResult = "       " + num.ToString() + "\n";
        }
        else
        {
            resultsLabel.text = "<color=#11F02EFF>" + num.ToString() + "</color>";
            previewsResult = "<color=#11F02EFF>   " + num.ToString() + "</color>" + "\n";
        }

    }
}
