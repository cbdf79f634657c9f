/*
 * Shows the winning number. Start fills the red and black sets, indexes numParent's children by
 * position and loads the audio clips under Resources/AudioClips, keyed by name. ShowNumber sets
 * the label and a rich-text history line styled by colour, spawns the result animation under
 * BetRegion at that number's cell, and plays the clip named after the cell. ClearBet destroys the
 * spawned animations and clears the label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class SpAmShowResults : MonoBehaviour {
	/// <summary>
	/// These hold boxed ints, and Contains compares by value with the int passed to ShowNumber.
	/// </summary>
	ArrayList redNums = new ArrayList ();
	ArrayList blackNums = new ArrayList ();
	public Transform resultsAnim, numParent;
	public Transform[] allNumbers;
	public SpAmAllBets[] allBetsInfo;
	public AudioClip[] allAudioClips;
	public Text resultsLabel;
	public string presultsLabel="";
	List<Transform> allResults;
	Dictionary<string,AudioClip> allClips;


	void initRedBlackList () {
		redNums.Add (1);
		redNums.Add (3);
		redNums.Add (5);
		redNums.Add (7);
		redNums.Add (9);
		redNums.Add (12);
		redNums.Add (14);
		redNums.Add (16);
		redNums.Add (18);
		redNums.Add (19);
		redNums.Add (21);
		redNums.Add (23);
		redNums.Add (25);
		redNums.Add (27);
		redNums.Add (30);
		redNums.Add(32);
		redNums.Add (34);
		redNums.Add (36);

		blackNums.Add (2);
		blackNums.Add (4);
		blackNums.Add (6);
		blackNums.Add (8);
		blackNums.Add (10);
		blackNums.Add (11);
		blackNums.Add (13);
		blackNums.Add (15);
		blackNums.Add (17);
		blackNums.Add (20);
		blackNums.Add (22);
		blackNums.Add (24);
		blackNums.Add (26);
		blackNums.Add (28);
		blackNums.Add (29);
		blackNums.Add (31);
		blackNums.Add (33);
		blackNums.Add (35);
	}

	void Start () {
		initRedBlackList ();
		allNumbers = new Transform[numParent.childCount];
		allBetsInfo = new SpAmAllBets[numParent.childCount];
		// The number is used straight as a child index, so child n must be the cell for number n;
		// showing 37 needs at least 38 children.
		for (int v = 0; v < allNumbers.Length; v++) {
			allNumbers [v] = numParent.GetChild (v);
			allBetsInfo [v] = numParent.GetChild (v).GetComponent<SpAmAllBets> ();
		}
		allResults = new List<Transform>();
		allClips = new Dictionary<string, AudioClip> ();
		allAudioClips = Resources.LoadAll<AudioClip> ("AudioClips");
		for (int r = 0; r < allAudioClips.Length; r++) {
			// Two clips with the same name would make Add throw.
			allClips.Add (allAudioClips [r].name, allAudioClips [r]);
		}
	}

	public void ShowNumber (int num,string spaces,int wheelNumber) {
		if (redNums.Contains (num)) {
			resultsLabel.text = num + "";
			// Red gets a colour tag, black a four-space indent, and 00 or any other number eight
			// spaces: 7 gives "<color=#ff0000ff>7</color>\n", 8 gives "    8\n", and 37 shows
			// "00".
			presultsLabel = "<color=#ff0000ff>" + num + "</color>\n";
		} else if (blackNums.Contains (num)) {
			resultsLabel.text = num + "";
			presultsLabel = "    " + num + "\n";
		} else if (num == 37) {
			resultsLabel.text = "00";
			presultsLabel = "        00\n";
		} else {
			resultsLabel.text = num + "";
			presultsLabel = "        " + num + "\n";
		}
		Transform animRes = Instantiate (resultsAnim);
		animRes.SetParent (GameObject.Find ("BetRegion").transform);
		animRes.transform.localScale = new Vector3 (1, 1, 1);
		animRes.transform.localEulerAngles = new Vector3 (0, 0, 0);
		animRes.GetComponentInChildren<Transform> ().localScale = new Vector3 (1, 1, 1);
		animRes.GetComponentInChildren<Transform> ().localEulerAngles = new Vector3 (0, 0, 0);
		// The animation is placed at the cell for the number and kept so that ClearBet can destroy
		// it.
		animRes.transform.position = allNumbers [num].position;
		allResults.Add (animRes);
		// A cell name with no clip of the same name throws KeyNotFoundException.
		GetComponent<AudioSource> ().clip = allClips [allNumbers [num].name];
		GetComponent<AudioSource> ().Play ();
		GetComponent<AudioSource> ().loop = false;
	}

	/// <summary>
	/// Destroys every result animation spawned since the last clear and blanks the label, leaving
	/// presultsLabel unchanged.
	/// </summary>
	public void ClearBet () {
		for (int j = 0; j < allResults.Count; j++) {
			Destroy (allResults [j].gameObject);
		}
		allResults.Clear ();
		resultsLabel.text = "";
	}
}
