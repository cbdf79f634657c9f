/*
 * Runs one reel. A child column of Text entries falls under 2D physics while its Rigidbody is
 * non-kinematic. When it hits an object tagged Finish, it is frozen, firstText takes lastText's
 * value, lastText gets a fresh random value, and the column snaps back to its start. SetTargetText
 * writes the target into lastText and releases the column, so the value copied to firstText on
 * landing is the target. A reel with bonusSlotList set uses BONUS/NORMAL entries and blinks a
 * shared highlight text when it lands on BONUS.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class SlotScript : MonoBehaviour
{
	GameObject child;
	Vector3 initialPosition;

	public bool gravityStoped;
	int Grandchildrens;

	Image firstImage, lastImage;
	Text firstText, lastText,bonusHighLText;
	
	char[] bingoArray = { 'B', 'I', 'N', 'G', 'O' };
	
	BingoAtlas bingo;
	bool isbonusanim = false;
	public bool bonusSlotList = false;

	void Start()
	{
		bingo = FindObjectOfType<BingoAtlas>();
		if (!child)
		{
			child = transform.GetChild(0).gameObject;
		}
		// gravityStoped mirrors isKinematic, so true means the reel is stopped.
		gravityStoped = child.GetComponent<Rigidbody2D>().isKinematic;
		initialPosition = child.GetComponent<RectTransform>().localPosition;
		Grandchildrens = child.transform.childCount;

		ShuffleChildImages();
		bonusHighLText = GameObject.Find("bonus_HighlightTxt").GetComponent<Text>();
		if (bonusHighLText)
		{
			bonusHighLText.enabled = false;
		}
		if (!firstText)
		{
			firstText = child.transform.GetChild(Grandchildrens - 1).GetComponent<Text>();
		}
		if (!lastText)
		{
			lastText = child.transform.GetChild(0).GetComponent<Text>();
		}
	}

	void ResetPosition()
	{
		child.GetComponent<RectTransform>().localPosition = initialPosition;
	}

	void ShuffleChildImages()
	{
		// The first and last children are skipped; they are the entries SwapImages rewrites. Each
		// middle entry has a 3 in 4 chance of a number from 1 to 24; otherwise it gets a BINGO
		// letter colored from charDict. On a bonus reel, even indices read NORMAL and odd ones
		// BONUS.
		for (int i = 1; i < Grandchildrens - 1; i++)
		{
			if (!bonusSlotList)
			{
				if (UnityEngine.Random.Range(0, 4) < 3)
				{
					child.transform.GetChild(i).GetComponent<Text>().text = UnityEngine.Random.Range(1, 25).ToString();
				}
				else
				{
					int index = UnityEngine.Random.Range(0, bingoArray.Length);
					child.transform.GetChild(i).GetComponent<Text>().text = bingoArray[index].ToString();
					if (ResultPlaneAnimation.charDict.ContainsKey(bingoArray[index].ToString()))
					{
						child.transform.GetChild(i).GetComponent<Text>().color = ResultPlaneAnimation.charDict[bingoArray[index].ToString()];
					}
				}
			}
			else
			{
				child.transform.GetChild(i).GetComponent<Text>().text = ((i % 2 == 0) ? "NORMAL" : "BONUS");
			}

		}
	}

	void SwapImages()
	{
		firstText.text = lastText.text;
		firstText.color = lastText.color;
		// lastText returns to black so a new number does not keep a previous letter's color.
		lastText.color = Color.black;
		if (!bonusSlotList)
		{
			// The upper bound is exclusive, giving 0 to 24 here, unlike 1 to 24 in the shuffle.
			lastText.text = UnityEngine.Random.Range(0, 25).ToString();
		}
		else
		{
			// An even draw from 0 to 9 gives NORMAL, so each outcome has 5 chances in 10.
			lastText.text = ( (UnityEngine.Random.Range(0, 10) % 2 == 0) ? "NORMAL" : "BONUS" );
		}
	}

	void SlotGravity(bool isBool){
		child.GetComponent<Rigidbody2D>().isKinematic = isBool;

		if(isBool)
		{
			gravityStoped = true;
		}
		else
		{
			gravityStoped = false;
			isbonusanim = false;
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == "Finish") {
			// ResetSlot swaps before the BONUS check, so firstText already holds the value the
			// reel landed on.
			ResetSlot();
			if(bonusSlotList)
			{
				if(firstText.text == "BONUS")
				{
					isbonusanim = true;
					StartAnimatingBonusSlot();
				}
			}
		}
	}

	public void ResetSlot(){
		SlotGravity(true);
		SwapImages();
		ResetPosition();
	}

	public void SetTargetText(string str){
		lastText.text = str;
		PlaySlot();
	}

	public void SetTargetText(string str,Color col){
		lastText.text = str;
		lastText.color = col;
		PlaySlot();
	}

	public bool SlotGravity(){
		return gravityStoped;
	}

	void PlaySlot(){
		if(bonusSlotList)
		{
			StopAnimatingBonusSlot();
		}
		// The current position becomes the one the column returns to after landing.
		initialPosition = child.GetComponent<RectTransform>().localPosition;
		SlotGravity(false);
	}

	public void StartAnimatingBonusSlot()
	{
		StartCoroutine(HighlightBonusSlot());
	}
	public void StopAnimatingBonusSlot()
	{
		// Clearing isbonusanim makes the highlight loop exit at its next check.
		isbonusanim = false;
		StopCoroutine(HighlightBonusSlot());
		bonusHighLText.enabled = false;
	}

	IEnumerator HighlightBonusSlot()
	{
		float timer = 0.0f;
        timer += Time.deltaTime;
		// While isbonusanim stays true, the highlight shows for 0.4 seconds, then hides for 0.4
		// seconds, repeating.
		while (timer > 0.0f && isbonusanim)
		{
			bonusHighLText.enabled = true;
			yield return new WaitForSeconds(0.4f);
			bonusHighLText.enabled = false;
			yield return new WaitForSeconds(0.4f);
		}
	}
}
