/*
 * Shows each spin result. ShowNumber colors the number label from the red and black sets, builds a
 * preview string, places a marker instance over that number's table cell and plays the audio clip
 * named after the cell. Start must run before ShowNumber, because it fills allNumbers from
 * numParent's children and loads the clips into allClips. ShowPastResult only updates the label
 * and preview text. ClearBet and clearAnim remove markers and reset isAnim.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ERShowResultsTimer : MonoBehaviour 
{
	public Transform resultsAnim;
	public Transform numParent;
	public Transform[] allNumbers;
	public AudioClip[] allAudioClips;
	public ERAllBetsTimer[] allBetsInfo;
	public Text resultsLabel;
	private List<Transform> allResults;
	/// <summary>
	/// Clips are keyed by asset name, and ShowNumber looks them up by the table cell's name, so
	/// each cell needs a clip with the same name.
	/// </summary>
	private Dictionary<string, AudioClip> allClips;
	public bool isAnim;
	public string previewsResult = "";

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
	void Start () 
	{
		initRedBlackList();
		// Child i of numParent is taken as the cell for number i, so the children must be ordered
		// from 0 upward; ShowNumber indexes allNumbers by the result number.
		allNumbers = new Transform[numParent.childCount];
		allBetsInfo = new ERAllBetsTimer[numParent.childCount];

		for (int i = 0; i < allNumbers.Length; i++) 
		{
				allNumbers[i] = numParent.GetChild(i);
				allBetsInfo[i] = numParent.GetChild(i).GetComponent<ERAllBetsTimer>();
		}

		allResults = new List<Transform>();
		allClips = new Dictionary<string, AudioClip>();
		allAudioClips = Resources.LoadAll<AudioClip>("AudioClips");
		for (int i = 0; i < allAudioClips.Length; i++) 
		{
			// Dictionary.Add throws if two clips under Resources/AudioClips share a name.
			allClips.Add(allAudioClips[i].name, allAudioClips[i]);
		}
	}

	public void ShowNumber(int num,string spaces,int wheelNumber)
	{
		if (redNums.Contains(num)) {
			resultsLabel.text = "<color=#ff0000ff>" + num.ToString () + "</color>";
			previewsResult = "<color=#ff0000ff>"+num.ToString() +"</color>\n";
		} else if (blackNums.Contains(num)) {
			// Black numbers get no color tag and use the label's own color; in the preview they
			// are padded with spaces instead.
			resultsLabel.text = num.ToString ();
			previewsResult = "       " + num.ToString() + "\n";
		} else {
			// Numbers in neither set, such as 0, land here and get a third color tag.
			resultsLabel.text = "<color=#11F02EFF>" + num.ToString () + "</color>";
			previewsResult = "<color=#11F02EFF>   " + num.ToString() + "</color>\n";
		}

		Transform rend = Instantiate (resultsAnim)as Transform;
		// The marker goes under the object named BetRegion, its scale and rotation are reset to
		// match that region, and it is then moved onto the cell's world position.
		rend.parent = GameObject.Find ("BetRegion").transform;
		rend.transform.localScale = new Vector3(1,1,1);
		rend.transform.localEulerAngles = new Vector3 (0, 0, 0);
		rend.GetComponentInChildren<Transform>().transform.localScale = new Vector3(1f,1f,1f);
		rend.GetComponentInChildren<Transform>().transform.localEulerAngles = new Vector3 (0, 0, 0);
		rend.transform.position = allNumbers [num].position;

		allResults.Add (rend);

		// If no clip matches the cell name, the lookup throws KeyNotFoundException.
		GetComponent<AudioSource>().clip = allClips[allNumbers[num].name];
		GetComponent<AudioSource>().Play ();
		GetComponent<AudioSource>().loop = false;
		isAnim = true;

	}

	public void ClearBet()
	{
		for (int i = 0; i < allResults.Count; i++) {
			Destroy (allResults[i].gameObject);
		}
		allResults.Clear ();
		resultsLabel.text = "";
		isAnim = false;

	}

	public void clearAnim()
	{
		Destroy (allResults [0].gameObject);
		allResults.Clear ();
		isAnim = false;
	}

	private ArrayList redNums = new ArrayList();
	private ArrayList blackNums = new ArrayList();

	public void ShowPastResult(int num)
	{
		// Fills the color sets on demand, so past results can be shown before Start has run.
		if (redNums.Count == 0) 
		{
			initRedBlackList();
		}
		if (redNums.Contains(num))
		{
			resultsLabel.text = "<color=#ff0000ff>" + num.ToString() + "</color>";
			previewsResult = "<color=#ff0000ff>" + num.ToString() + "</color>\n";
		}
		else if (blackNums.Contains(num))
		{ 
			resultsLabel.text = num.ToString();
			previewsResult = "       " + num.ToString() + "\n";
		}
		else
		{
			resultsLabel.text = "<color=#11F02EFF>" + num.ToString() + "</color>";
			previewsResult = "<color=#11F02EFF>   " + num.ToString() + "</color>\n";
		}

	}
}
