/*
 * Shows a round's winning number. Red and black lists choose how 1 to 18 are shown, and 19 is
 * shown as "00". A marker copy is placed over the number's child under numParent, and a clip is
 * played that is looked up by name from the Resources/AudioClips folder. ClearBet destroys all
 * markers and empties the label. Start must run first, because it builds the number arrays and the
 * clip table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SpAm18ShowResults : MonoBehaviour 
{
	public Transform resultsAnim;
	public Transform numParent;
	public Transform[] allNumbers;
	public AudioClip[] allAudioClips;
	public SpAm18AllBets[] allBetsInfo;
	public Text resultsLabel;
	public string previewsResult = "";

	ArrayList redNums = new ArrayList();
	ArrayList blackNums = new ArrayList();

	private List<Transform> allResults;
	private Dictionary<string, AudioClip> allClips;

	/// <summary>
	/// The two lists cover 1 to 18, so 0 and 19 take the other branches in ShowNumber.
	/// </summary>
	private void initRedBlackList() 
	{
		this.redNums.Add(1);
		this.redNums.Add(3);
		this.redNums.Add(5);
		this.redNums.Add(7);
		this.redNums.Add(9);
		this.redNums.Add(12);
		this.redNums.Add(14);
		this.redNums.Add(16);
		this.redNums.Add(18);

		this.blackNums.Add(2);
		this.blackNums.Add(4);
		this.blackNums.Add(6);
		this.blackNums.Add(8);
		this.blackNums.Add(10);
		this.blackNums.Add(11);
		this.blackNums.Add(13);
		this.blackNums.Add(15);
		this.blackNums.Add(17);
	}

	void Start () 
	{
		this.initRedBlackList();

		// Child i of numParent must stand for number i, because ShowNumber indexes allNumbers by
		// the number itself. For example, 19 needs at least 20 children.
		allNumbers = new Transform[numParent.childCount];
		allBetsInfo = new SpAm18AllBets[numParent.childCount];
		for (int i = 0; i < allNumbers.Length ;i++)
		{
			allNumbers [i] = numParent.GetChild (i);
			allBetsInfo[i] = numParent.GetChild(i).GetComponent<SpAm18AllBets>();
		}
		allResults = new List<Transform> ();
		allClips = new Dictionary<string, AudioClip>();
		// Keys clips by asset name. Two clips with the same name make Add throw.
		allAudioClips = Resources.LoadAll<AudioClip>("AudioClips");
		for (int i = 0; i < allAudioClips.Length; i++)
		{
			allClips.Add (allAudioClips[i].name, allAudioClips[i]);
		}
		
	}

	public void ShowNumber(int num, string spaces, int wheelNumber)
	{
		if (this.redNums.Contains(num))
		{
			resultsLabel.text = " " + num.ToString();

			// The rich text color tag shows red numbers in red in the history string.
			previewsResult = "<color=#ff0000ff>" + num.ToString() + "</color>\n";
		}
		else if (this.blackNums.Contains(num))
		{
			resultsLabel.text = " " + num.ToString();

			previewsResult = "     " + num.ToString() + "\n";
		}
		else if(num == 19)
		{
			resultsLabel.text = " 00";
			previewsResult = "         00\n";
		}
		else
		{
			resultsLabel.text = num.ToString();
			previewsResult = "         " + num.ToString() + "\n";
		}

		Transform temp = Instantiate (resultsAnim);
		// Needs an object named BetRegion to parent the marker.
		temp.SetParent(GameObject.Find("BetRegion").transform);
		
		temp.transform.localScale = new Vector3(1,1,1);
		temp.transform.localEulerAngles = new Vector3(0,0,0);
		temp.GetComponentInChildren<Transform>().localScale = new Vector3(1,1,1);
		temp.GetComponentInChildren<Transform>().localEulerAngles = new Vector3(0,0,0);
		temp.transform.position = allNumbers [num].position;
		
		allResults.Add (temp);
		
		if(num == 19)
		{
			// 19 plays the clip named "37". Other numbers play the clip named after the table
			// child, and a missing name throws.
			gameObject.GetComponent<AudioSource> ().clip = allClips [37.ToString()];
		}
		else
		{
			gameObject.GetComponent<AudioSource> ().clip = allClips [allNumbers [num].name];
		}
		
		gameObject.GetComponent<AudioSource> ().Play ();
		gameObject.GetComponent<AudioSource> ().loop = false;
	}
	
	public void ClearBet()
	{
		// Destroys every marker created since the last clear and then empties the list.
		for (int i = 0; i < allResults.Count; i++)
		{
			Destroy(allResults[i].gameObject);
		}
		
		allResults.Clear ();
		resultsLabel.text = "";
	}
}
