/*
 * Shows the result of a spin. Start builds the red and black number lists, indexes the children of
 * numParent by position, and loads every AudioClip under Resources/AudioClips into a dictionary
 * keyed by clip name. ShowNumber colours the label and history text by the number's colour, places
 * a result marker on that number's child and plays its clip. ClearBet destroys every marker that
 * ShowNumber added to the shared allResults list. Start must have run before ShowNumber, or the
 * lists and dictionary are still empty or null.
 */
using UnityEngine;
using System.Collections.Generic;
 using System.Collections;
using UnityEngine.UI;

public class SpAm18MiniTimerShowResults : MonoBehaviour 
{
	ArrayList redNums = new ArrayList();
	ArrayList blackNums = new ArrayList();
	public Transform resultsAnim;
	public Transform numParent;
	public Transform[] allNumbers;
	public string previewsResult = "";
	public AudioClip[] allAudioClips;

	public  SpAm18MiniTimerAllBets[] allBetsInfo;
	public Text resultsLabel;
	List<Transform> allResults;
	Dictionary<string, AudioClip> allClips;
	public bool isAnim;
	/// <summary>
	/// A number in neither list goes to the later branches of ShowNumber: 19 is shown as "00", and
	/// any other number is shown plainly.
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

		blackNums.Add(2);
		blackNums.Add(4);
		blackNums.Add(6);
		blackNums.Add(8);
		blackNums.Add(10);

		blackNums.Add(11);
		blackNums.Add(13);
		blackNums.Add(15);
		blackNums.Add(17);

	}
	void Start()
	{
		initRedBlackList();
		// An array index equals the child's order under numParent, so ShowNumber's num must match
		// a child index. For example, num 5 places the marker on the sixth child.
		allNumbers = new Transform[numParent.childCount];
		allBetsInfo = new SpAm18MiniTimerAllBets[numParent.childCount];
		for(int i = 0; i < allNumbers.Length; ++i)
		{
			allNumbers[i] = numParent.GetChild(i);
			allBetsInfo[i] = numParent.GetChild(i).GetComponent<SpAm18MiniTimerAllBets>();
		}
		
		allResults = new List<Transform>();
		allClips= new Dictionary<string, AudioClip>();
		allAudioClips = Resources.LoadAll<AudioClip>("AudioClips");
		for(int i = 0; i < allAudioClips.Length; ++i)
		{
			// Dictionary.Add throws if two loaded clips share a name.
			allClips.Add(allAudioClips[i].name, allAudioClips[i]);
		}
	}

	

	public void ShowNumber(int num, string spaces, int wheelNumber)
	{

        // For example, red 3 gives the history entry "<color=#ff0000ff>3</color>" plus a newline,
        // while black 4 gives five spaces, then "4" and a newline.
        if (redNums.Contains(num))
        {
			resultsLabel.text = " " + num;
			previewsResult = "<color=#ff0000ff>" + num + "</color>" + "\n";

		}
        else if (blackNums.Contains(num))
        {
            resultsLabel.text = " " + num;
            previewsResult = "     " + num + "\n";
        }
		else if (num == 19)
        {
			resultsLabel.text = " " + "00";
			previewsResult = "         " + "00" + "\n";
		}
        else
        {
            resultsLabel.text = "" + num;
            previewsResult ="         " + num + "\n";
        }

		Transform resAnim = Instantiate(resultsAnim) as Transform;
		// The marker's parent is looked up by the name "BetRegion" on every call. Scale and
		// rotation are reset after parenting, so the parent's transform does not distort the
		// marker.
		resAnim.SetParent(GameObject.Find("BetRegion").transform);
		resAnim.transform.localScale = new Vector3(1,1,1);
		resAnim.transform.localEulerAngles = new Vector3(0,0,0);
		resAnim.GetComponentInChildren<Transform>().localScale = new Vector3(1,1,1);
		resAnim.GetComponentInChildren<Transform>().localEulerAngles = new Vector3(0,0,0);
		resAnim.transform.position = allNumbers[num].position;
		
		allResults.Add(resAnim);

		// Number 19 plays the clip named "37", and every other number plays the clip named after
		// its child object. A missing name throws KeyNotFoundException.
		if(num == 19)
		{
			GetComponent<AudioSource>().clip = allClips["37"];
		}
		else
		{
			GetComponent<AudioSource>().clip = allClips[allNumbers[num].name];
		}
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().loop = false;
		isAnim = true;
		
	}

	public void ClearBet()
	{
		for(int i = 0; i < allResults.Count; ++i)
		{
			Destroy(allResults[i].gameObject);
		}
		allResults.Clear();
        resultsLabel.text = "";
        isAnim = false;
	}
}
