using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// *****************************************
// Class for animation the results displayed at the top
// *****************************************
public class ERShowResults : MonoBehaviour
{

    private System.Collections.ArrayList redNums = new System.Collections.ArrayList();
    private System.Collections.ArrayList blackNums = new System.Collections.ArrayList();
    private LinkedList<string> rs = new LinkedList<string>();
    public string previewsResult = "";

    // Animation prefab
    public Transform resultsAnim; //results animation
    public Transform numParent;


    // Reference to all numbers in the number panel
    public Transform[] allNumbers;
    public AudioClip[] allAudioClips;
    public ERAllBets[] allBetsInfo;

    //label to display all results
    public Text resultsLabel;

    // Reference to the animations spawned
    private List<Transform> allResults;

    // Array to store all clips on the resources folder
    private Dictionary<string, AudioClip> allClips;
    public bool isAnim = false;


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

    // Initialize all our variables
    void Start()
	{
        initRedBlackList();
        // Store all children transform in our array
        allNumbers = new Transform[numParent.childCount];
		allBetsInfo = new ERAllBets[numParent.childCount];
        for (int i = 0; i < allNumbers.Length; i++)
		{
			allNumbers[i] = numParent.GetChild(i);
            allBetsInfo[i] = numParent.GetChild(i).GetComponent<ERAllBets>();
        }

        // Create a new list for all our results
        allResults = new List<Transform>();

        // Create dictionary to store all audio clips with their respective keys
        allClips = new Dictionary<string, AudioClip>();
        // Store all our clips...
        // ...Get all audio clips that are in the resources folder...
        allAudioClips = Resources.LoadAll<AudioClip>("AudioClips");
        // ...Make a new entry to our dictionary keyed by the clip name
        for (int j = 0; j < allAudioClips.Length; j++)
        {
            allClips.Add(allAudioClips[j].name, allAudioClips[j]);
        }
    } 

    // Display the result number, spawn its animation and play its sound
    public void ShowNumber(int num,string spaces,int wheelNumber)
    {
        if (redNums.Contains(num)==true)
        {

            resultsLabel.text = resultsLabel.text + "<color=#ff0000ff>" + num + "</color>" ;
           previewsResult = "<color=#ff0000ff>" + num + "</color>\n";
        }
         else if (blackNums.Contains(num) == true)
        {
            resultsLabel.text = num + "";
            previewsResult = "     " + num + "\n";
        }
        else
        {
             resultsLabel.text = "<color=#11F02EFF>" + num + "</color>" ;
            previewsResult = "<color=#11F02EFF>   " + num + "</color>\n";

        }
        Transform b_element = (Transform)Instantiate(resultsAnim); 
        b_element.parent = GameObject.Find("BetRegion").transform;
        b_element.transform.localScale = new Vector3(1, 1, 1);
        b_element.transform.localEulerAngles = new Vector3(0, 0, 0);
        b_element.GetComponentInChildren<Transform>().localScale = new Vector3(1, 1, 1);
        b_element.GetComponentInChildren<Transform>().localEulerAngles = new Vector3(0, 0, 0);
        b_element.transform.position = allNumbers[num].position;
        allResults.Add(b_element);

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
}
