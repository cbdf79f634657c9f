/*
 * Marks the winning number on the board and announces it. Start must run first: it indexes the
 * board's number transforms by child order and loads every audio clip from the Resources folder
 * "Roulette12" into a dictionary keyed by clip name. ShowNumber then builds a label entry coloured
 * by red or black membership, spawns the results effect under "BetRegion" at that number's
 * position and plays the clip named like the number's transform. ClearBet destroys every spawned
 * effect and resets the label and flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Sfs2X.Entities.Data;
using UnityEngine.UI; 

public class Roulette12ShowResults : MonoBehaviour {
	//visual property
	public Transform resultsAnim;							//Visual effect while results is shown

	//props
	public Transform numParent;								//All roulette numbers transform
	public Transform[] allNumbers;							//specific Roulette number Transform
	public AudioClip[] allAudioClips;						//All different type of number's audioclip
	public Roulette12AllBets[] allBetsInfo;					//stores all numbers script
	public Text resultsLabel;
	public string previewsResult = "";
	public bool isAnim;										//flags to check if anim is running
	private List<Transform> allResults;						//all number transforms
	private Dictionary <string, AudioClip> allClips; 		//Dictionary to store all different audio clip
	private ArrayList redNums =  new ArrayList();
	private ArrayList blackNums =  new ArrayList();

	// functions
	void initRedBlackList(){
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
	void Start () {
		initRedBlackList();
		// Index i is the i-th child, so allNumbers[num] only hits number num if the children are
		// ordered by number.
		allNumbers = new Transform [numParent.childCount];
		allBetsInfo = new Roulette12AllBets[numParent.childCount];
		for (int i = 0; i < allNumbers.Length; i++) {
			allNumbers [i] = numParent.GetChild (i);
			allBetsInfo [i] = numParent.GetChild (i).GetComponent<Roulette12AllBets> ();
		}
		allResults = new List<Transform> ();

		allClips = new Dictionary<string, AudioClip> ();
		allAudioClips = Resources.LoadAll<AudioClip> ("Roulette12");
		for (int i = 0; i < allAudioClips.Length; i++) {
			// Dictionary.Add throws if two clips share a name.
			allClips.Add (allAudioClips [i].name, allAudioClips [i]);
		}
	
	}

		//call this fucntion to activate show results script
	public void ShowNumber(int num, String spaces, int wheelNumber){

		if (redNums.Contains (num)) {
			resultsLabel.text = num.ToString();
			// Red uses a rich-text colour tag; black is indented five spaces and any other number
			// nine, so the three kinds line up in separate columns.
			previewsResult = "<color=#ff0000ff>"+ num.ToString() + "</color>\n";
		} else if (blackNums.Contains (num)) {
			resultsLabel.text = num.ToString();
			previewsResult = "     "+num.ToString()+"\n";
		} else {
			resultsLabel.text = num.ToString();
			previewsResult = "         "+num.ToString()+"\n";
		}
		Transform results = Instantiate (resultsAnim);
		results.SetParent(GameObject.Find("BetRegion").transform);
		results.transform.localScale = new Vector3 (1, 1, 1);
		results.transform.localEulerAngles = new Vector3 (0, 0, 0);
		results.GetComponentInChildren<Transform>().localScale = new Vector3 (1, 1, 1);
		results.GetComponentInChildren<Transform>().localEulerAngles = new Vector3 (0, 0, 0);

		// num indexes the child array directly, so a value at or above the child count throws.
		results.transform.position = allNumbers [num].position;
		allResults.Add (results);
		// Looks the clip up by the number transform's name, so a board child with no clip of the
		// same name throws KeyNotFoundException.
		GetComponent<AudioSource> ().clip = allClips [allNumbers[num].name];
		GetComponent<AudioSource> ().Play ();
		GetComponent<AudioSource> ().loop = false;
		isAnim = true;
	}

	public void ClearBet(){
		for (int i = 0; i < allResults.Count; i++) {
			Destroy (allResults [i].gameObject);
		}
		allResults.Clear ();
		resultsLabel.text = "";
		isAnim = false;
	}
}
