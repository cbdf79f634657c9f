/*
 * Displays the winning number on the mini table. Start builds the red and black lists and maps
 * each child of numParent, by index, to its transform and bet component. It also loads every
 * AudioClip under Resources/AudioClips into a dictionary keyed by name. ShowNumber sets the result
 * label and the previewsResult history line, places a marker over the number's cell and plays the
 * clip named after that cell. ClearBet destroys all markers. Child order under numParent must
 * match the numbers, because num is used directly as the index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class SpAmShowResultsMiniTimer : MonoBehaviour {

	public Transform 							resultsAnim;
	public Transform 							numParent;
	public Transform[] 							allNumbers;
	public AudioClip[] 							allAudioClips;
	public SpAmAllBetsMiniTimer[] 					allBetsInfo;
	public Text 								resultsLabel;
	private List<Transform> 					allResults;
	
	
	public	string 								previewsResult="";
	
	/// <summary>
	/// These lists only decide how the result text is formatted; numbers in neither list, such as
	/// 0, fall to the plain branch.
	/// </summary>
	private System.Collections.ArrayList 		redNums 		= new System.Collections.ArrayList();
	private System.Collections.ArrayList 		blackNums 		= new System.Collections.ArrayList();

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
	
	private Dictionary<string,AudioClip> 		allClips;
	public bool									isAnim;
	// Use this for initialization
	void Start () 
	{
		initRedBlackList();
		allNumbers 			= new Transform[numParent.childCount];
		allBetsInfo 		= new SpAmAllBetsMiniTimer[numParent.childCount];
	
		for(int i = 0 ; i < allNumbers.Length ; i++)
		{
			allNumbers[i]	=	numParent.GetChild(i);
			allBetsInfo[i]  = 	numParent.GetChild(i).GetComponent<SpAmAllBetsMiniTimer>();
		}


		allResults 	    = new List<Transform>();
		allClips		= new Dictionary<string, AudioClip>();
		allAudioClips	= Resources.LoadAll<AudioClip>("AudioClips");


		for(int i = 0 ;i < allAudioClips.Length ; i++)
		{
				// Duplicate clip names would make Add throw.
				allClips.Add(allAudioClips[i].name,allAudioClips[i]);
		}
		
	}
	

	
	public void ShowNumber(int num, string spaces, int wheelNumber)
	{
		
		if(redNums.Contains(num))
		{
			resultsLabel.text = " " + num.ToString();
			previewsResult = "<color=#ff0000ff>" + num.ToString() + "</color>\n";
		}
		
		else if(blackNums.Contains(num))
		{
			resultsLabel.text = " "+num.ToString();
			previewsResult = "     " + num.ToString() + "\n";
		}
		
		else if(num == 37)
		{
			// 37 is shown as 00, so numParent needs at least 38 children, with the 00 cell at
			// index 37.
			resultsLabel.text = " 00";
			previewsResult = "         00\n";
		}
		
		else
		{
			resultsLabel.text = num.ToString();
			previewsResult = "         " + num.ToString() + "\n";
		}

		Transform 		result = Instantiate(resultsAnim) as Transform;
		// Markers are parented under the object named BetRegion, which is looked up by name on
		// each call.
		result.SetParent(GameObject.Find("BetRegion").transform);
		result.transform.localScale 		= new Vector3(1f,1f,1f);
		result.transform.localEulerAngles 	= new Vector3(0,0,0);
		result.GetComponentInChildren<Transform>().localScale 			= new Vector3 (1f,1f,1f);
		result.GetComponentInChildren<Transform>().localEulerAngles 	= new Vector3 (0f,0f,0f);
		// num indexes allNumbers directly; for example, num 12 uses the 13th child of numParent.
		result.transform.position 			= allNumbers[num].position;
		allResults.Add(result);
		// Throws if no clip in Resources/AudioClips has exactly the same name as the cell object.
		GetComponent<AudioSource>().clip 	= allClips[allNumbers[num].name];
		GetComponent<AudioSource>().Play();
		GetComponent<AudioSource>().loop 	=	false;
		isAnim = true;
		
		
	}
	
	public void ClearBet()
	{
		for(int i = 0 ; i< allResults.Count ; i++)
		{
			Destroy(allResults[i].gameObject);
		}
		
		allResults.Clear();
		resultsLabel.text = "";
		isAnim = false;
	}


}
