/*
 * Shows a spin result on a twelve-number board. Start gathers the number children and their bet
 * components, and loads the "Roulette12" audio clips from Resources keyed by clip name. ShowNumber
 * sets the label and builds a history line with a colour or spacing for the number. It also places
 * a marker at the number's position and plays the clip named after that number's object. ClearBet
 * destroys every marker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Roulette12TimerShowResults : MonoBehaviour 
{
	public Transform resultsAnim;
	public Transform numParent;
	public Transform[] allNumbers;
	public AudioClip[] allAudioClips;
	public Roulette12TimerAllBets[] allBetsInfo;
	public Text resultsLabel;
	public bool isAnim = false;
	List<Transform> allResults;
	Dictionary<string, AudioClip> allClips;
	public string previewsResult = "";
	System.Collections.ArrayList redNums = new System.Collections.ArrayList();
	System.Collections.ArrayList blackNums = new System.Collections.ArrayList();
	/// <summary>
	/// Odd numbers 1 to 11 are red and even numbers 2 to 12 are black. Any other value, such as 0,
	/// takes ShowNumber's third branch.
	/// </summary>
	void initRedBlackList()
	{
		redNums.Add(1);
		redNums.Add(3);
		redNums.Add(5);
		redNums.Add(7);
		redNums.Add(9);
		redNums.Add(11);
		blackNums.Add(2);
		blackNums.Add(4);
		blackNums.Add(6);
		blackNums.Add(8);
		blackNums.Add(10);
		blackNums.Add(12);
	}
	void Start()
	{
		initRedBlackList();
		// Index i follows child order, so ShowNumber's allNumbers[num] needs child num to be the
		// board spot for number num. A num at or past the child count throws.
		allNumbers = new Transform[numParent.childCount];
		allBetsInfo = new Roulette12TimerAllBets[numParent.childCount];
		for (int i = 0; i < allNumbers.Length; i++) 
		{
			allNumbers[i] = numParent.GetChild(i);
			allBetsInfo[i] = numParent.GetChild(i).GetComponent<Roulette12TimerAllBets>();
		}
		allResults = new List<Transform>();
		allClips = new Dictionary<string, AudioClip>();
		allAudioClips = Resources.LoadAll<AudioClip>("Roulette12");
		for (int i = 0; i < allAudioClips.Length; i++) 
		{
			// Clips are keyed by asset name, and two clips with the same name make Add throw.
			allClips.Add(allAudioClips[i].name,allAudioClips[i]);
		}
	}

	public void ShowNumber(int num,string spaces, int wheelNumber)
	{
		if (redNums.Contains(num))
		{
			resultsLabel.text = ""+num;
			// Red results use a rich-text colour tag. Black results are indented by five spaces
			// and all others by nine, so each kind lines up in its own column.
			previewsResult = "<color=#ff0000ff>"+num+"</color>\n";
		}
		else if (blackNums.Contains(num))
		{
			resultsLabel.text = ""+num;
			previewsResult = "     "+num+"\n";
		}
		else
		{
			resultsLabel.text = ""+num;
			previewsResult ="         "+num+"\n";
		}
		Transform lastResult = Instantiate(resultsAnim);
		// "BetRegion" is found by name on every call and becomes the marker's parent.
		lastResult.SetParent(GameObject.Find("BetRegion").transform);
		lastResult.transform.localScale = new Vector3 (1f,1f,1f);
		lastResult.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		lastResult.GetComponentInChildren<Transform>().localScale = new Vector3 (1f,1f,1f);
		lastResult.GetComponentInChildren<Transform>().localEulerAngles = new Vector3 (0f, 0f, 0f);
		lastResult.transform.position = allNumbers[num].position;
		allResults.Add(lastResult);
		// The clip is chosen by the number object's name, so a board child with no clip of the
		// same name throws KeyNotFoundException.
		GetComponent<AudioSource>().clip = allClips[allNumbers[num].name];
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().loop = false;
		isAnim = true;
	}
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
	/// <summary>
	/// Only the first marker is destroyed before the whole list is emptied, and with an empty list
	/// index 0 throws ArgumentOutOfRangeException.
	/// </summary>
	public void clearAnim()
	{
		Destroy(allResults[0].gameObject);
		allResults.Clear();
		isAnim = false;
	}
}
