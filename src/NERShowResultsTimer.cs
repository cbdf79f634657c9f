/*
 * Shows a spun result on the table and keeps a record of it. Start maps each child of numParent,
 * by index, to a number and its bet component, and loads every clip from Resources/AudioClips into
 * a lookup keyed by clip name. ShowNumber colours the label red, black or green, builds a one-line
 * history entry, drops a marker over that number's child and plays the clip named after that
 * child. ClearBet and clearAnim remove the markers. ShowPastResult only redraws the label and
 * history text.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NERShowResultsTimer : MonoBehaviour
{
	private ArrayList redNums = new ArrayList();
	private ArrayList blackNums = new ArrayList();
	/// <summary>
	/// Lists 18 red and 18 black numbers. Any number in neither list, such as 0, takes the green
	/// branch in ShowNumber and ShowPastResult.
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
	
	public Transform resultsAnim;
	public Transform numParent;
	public Transform [] allNumbers;
	public AudioClip [] allAudioClips;
	public NERAllBetsTimer [] allBetsInfo;
	public Text resultsLabel;
	public Transform placement;
	
	private List<Transform> allResults = null;
	private Dictionary<string, AudioClip> allClips;
	public string previewsResult = "";
	
	public bool isAnim = false;
	
	void Start ()
	{
		initRedBlackList();
		
		// Child i must stand for number i, because ShowNumber indexes allNumbers directly with the
		// result number.
		allNumbers = new Transform[numParent.childCount];
		allBetsInfo = new NERAllBetsTimer[numParent.childCount];
		for(int i = 0; i < allNumbers.Length; i++)
		{
			allNumbers[i] = numParent.GetChild(i);
			allBetsInfo[i] = numParent.GetChild(i).GetComponent<NERAllBetsTimer>();
		}
		
		allResults = new List<Transform>();
		allClips = new Dictionary<string, AudioClip>();
		allAudioClips = Resources.LoadAll<AudioClip>("AudioClips");
		for(int i = 0; i < allAudioClips.Length; i++)
		{
			// Dictionary.Add throws ArgumentException if two loaded clips share a name.
			allClips.Add(allAudioClips[i].name, allAudioClips[i]);
		}
	}
	
	public void ShowNumber(int num, string spaces, int wheelNumber)
	{
		if(redNums.Contains(num))
		{
			resultsLabel.text = "<color=#ff0000ff>" + num.ToString() + "</color>";
			// previewsResult ends in a newline so entries can be appended as lines. Black entries
			// are padded with five spaces, and green ones with three spaces inside the colour tag.
			previewsResult = "<color=#ff0000ff>" +  num.ToString() + "</color>" + "\n";
		}
		else if(blackNums.Contains(num))
		{
			resultsLabel.text = num.ToString();
			previewsResult = "     " +  num.ToString() + "\n";
		}
		else
		{
			resultsLabel.text = "<color=#11F02EFF>" + num.ToString() + "</color>";
			previewsResult = "<color=#11F02EFF>" + "   " +  num.ToString() + "</color>" + "\n";
		}

		// Setting parent keeps the world transform, so the local scale and rotation are reset
		// afterwards and the marker is then moved onto the winning number.
		Transform resultAnim = Instantiate(resultsAnim);
		resultAnim.parent = placement;
		resultAnim.transform.localScale = new Vector3(1, 1, 1);
		resultAnim.transform.localEulerAngles = new Vector3(0, 0, 0);
		resultAnim.GetComponentInChildren<Transform>().localScale = new Vector3(1, 1, 1);
		resultAnim.GetComponentInChildren<Transform>().localEulerAngles = new Vector3(0, 0, 0);
		resultAnim.transform.position = allNumbers[num].position;
		
		allResults.Add(resultAnim);
		
		// Looks up the clip by the number child's name. If no clip has that name, the dictionary
		// throws KeyNotFoundException.
		GetComponent<AudioSource>().clip = allClips[allNumbers[num].name];
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().loop = false;


		isAnim  = true;
	}
	
	public void ClearBet()
	{
		// Destroys every marker, empties the list and label, and clears isAnim.
		for(int i = 0; i < allResults.Count; i++)
		{
			Destroy(allResults[i].gameObject);
		}

		allResults.Clear();
		resultsLabel.text = "";

		isAnim  = false;
	}
	
	public void clearAnim()
	{
		// With no markers in the list, allResults[0] throws ArgumentOutOfRangeException.
		Destroy(allResults[0].gameObject);
		allResults.Clear();

		isAnim  = false;
	}
	
	/// <summary>
	/// Uses the same colour rules as ShowNumber, but creates no marker and plays no sound.
	/// </summary>
	public void ShowPastResult(int num)
	{
		if(redNums.Contains(num))
		{
			resultsLabel.text = "<color=#ff0000ff>" + num.ToString() + "</color>";
			previewsResult = "<color=#ff0000ff>" +  num.ToString() + "</color>" + "\n";
		}
		else if(blackNums.Contains(num))
		{
			resultsLabel.text = num.ToString();
			previewsResult = "     " +  num.ToString() + "\n";
		}
		else
		{
			resultsLabel.text = "<color=#11F02EFF>" + num.ToString() + "</color>";
			previewsResult = "<color=#11F02EFF>" + "   " +  num.ToString() + "</color>" + "\n";
		}
	}
}
