/*
 * Drives a row of slot reels to show the latest bingo result. PlayButton refreshes a per-reel
 * "stopped" flag, and only when every reel has stopped does it send each reel its target. The
 * first five reels get the numeric results, or a colored BINGO letter where a result is 0, and the
 * sixth reel gets BONUS or NORMAL. charDict is static so SlotScript can read it to color letters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultPlaneAnimation : MonoBehaviour {

	public GameObject[] Slot;
	private bool[] boolArray;
	private BingoGameLogic bingoLogic;
	public static Dictionary<string, Color> charDict;

	void Awake()
	{
		// The dictionary is built in Awake so it exists before SlotScript.Start reads it while
		// shuffling, for objects present at scene load.
		charDict = new Dictionary<string, Color>();
		charDict.Add("B", Color.magenta);
		charDict.Add("I", Color.green);
		charDict.Add("N", Color.magenta);
		charDict.Add("G", Color.green);
		charDict.Add("O", Color.magenta);

	}

	void Start () 
	{
		// Sized from Slot so InitSlotGravity can fill both arrays index by index.
		boolArray = new bool[Slot.Length];
		InitSlotGravity();
		bingoLogic = (BingoGameLogic)FindObjectOfType(typeof(BingoGameLogic));
	}

	public void PlayButton()
	{
		InitSlotGravity();
		// If any reel is still moving, the press is ignored.
		if(isSlotPlayable())
		{
			Play();
		}
	}

	bool isSlotPlayable()
	{
		foreach (bool child in boolArray) 
		{
			if(!child)
				return false;
		}
		return true;
	}

	public void stopBonusImageAnim()
	{
		// The reel at index 5 is treated as the bonus reel.
		Slot[5].GetComponent<SlotScript>().StopAnimatingBonusSlot();

	}

	void ResetAllSlots()
	{
		for (int i = 0; i < Slot.Length; i++) 
		{
			Slot[i].gameObject.GetComponent<SlotScript>().ResetSlot();
		}
	}

	void InitSlotGravity()
	{
		for (int i = 0; i < Slot.Length; i++)
		{
			boolArray[i] = Slot[i].GetComponent<SlotScript>().SlotGravity();
		}
	}

	void Play()
	{
		// i starts at 1 so the case numbers match the numbered result fields, and Slot[i-1] picks
		// the reel. Any slots beyond six fall to the default case.
		for (int i = 1; i <= Slot.Length; i++) 
		{
			switch(i)
			{
				case 1 :
						// A result of 0 shows the column letter instead of a number; for example,
						// m_iResult1 = 0 shows a magenta B.
						if(bingoLogic.m_iResult1!=0){
							Slot[i-1].GetComponent<SlotScript>().SetTargetText(bingoLogic.m_iResult1.ToString());			
						}else{
							Slot[i-1].GetComponent<SlotScript>().SetTargetText("B",charDict["B"]);
						}
						break;
				case 2 :
						if(bingoLogic.m_iResult2!=0){
							Slot[i-1].GetComponent<SlotScript>().SetTargetText(bingoLogic.m_iResult2.ToString());			
						}else{
							Slot[i-1].GetComponent<SlotScript>().SetTargetText("I",charDict["I"]);
						}
						break;
				case 3 :
						if(bingoLogic.m_iResult3!=0){
							Slot[i-1].GetComponent<SlotScript>().SetTargetText(bingoLogic.m_iResult3.ToString());			
						}else{
							Slot[i-1].GetComponent<SlotScript>().SetTargetText("N",charDict["N"]);
						}
						break;
				case 4 :
						if(bingoLogic.m_iResult4 != 0){
							Slot[i-1].GetComponent<SlotScript>().SetTargetText(bingoLogic.m_iResult4.ToString());			
						}else{
							Slot[i-1].GetComponent<SlotScript>().SetTargetText("G",charDict["G"]);
						}
						break;
				case 5 :
						if(bingoLogic.m_iResult5 != 0){
							Slot[i-1].GetComponent<SlotScript>().SetTargetText(bingoLogic.m_iResult5.ToString());			
						}else{
							Slot[i-1].GetComponent<SlotScript>().SetTargetText("O",charDict["O"]);
						}
						break;
				case 6 : 
						Slot[i-1].GetComponent<SlotScript>().SetTargetText((bingoLogic.m_sBonus == "true") ? "BONUS" : "NORMAL");
						break;
				default: 
						print ("Inside ResultPlanScript and its not working");
						break;
			}
		}
	}
}
