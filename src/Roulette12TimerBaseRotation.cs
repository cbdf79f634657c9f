/*
 * Spins the base wheel and turns its stop into a result. StartRotating runs Rotate, which keeps
 * easing toward a target 20 degrees ahead each frame while speed drops, until the ball touches
 * this wheel's trigger. FinalRotation then eases toward a fixed point 150 degrees on for 5 s and
 * sets the static flag that makes FixedUpdate turn the middle wheel. It then shows the number
 * stored by SetResult and tells the game logic the wheel has stopped, so SetResult must run before
 * those 5 s end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Core;

public class Roulette12TimerBaseRotation : MonoBehaviour {

	public float 							speed;									
	public float 							timeToStop ;							//time it stops to spin
	public bool bIsWheelStop;
	public                                  Roulette12TimerShowResults results;
	private bool bHasBallCollider;

	private Roulette12TimerGameLogic gameLogic;

	private int wheelResult1;

	private GameObject m_gMiddlewheel;						//middle wheel
	/// <summary>
	/// Static, so it is shared by every instance and outlives this object; OnDestroy clears it.
	/// </summary>
	public static bool m_bkeepRotating;						//keeps the middle wheel rotating
	private bool finalRotationFlag;							//to check if final rotation is done
	private GameObject m_gGameLogic;
	void OnDestroy() {
		m_bkeepRotating = false;
	}


	public bool getFinalRotationFlag() {
		return finalRotationFlag;
	}

	public void setFinalRotationFlag(bool flag) {
		finalRotationFlag = flag;
	}
	void Start () {

		m_gGameLogic = GameObject.FindGameObjectWithTag ("GameController");
		gameLogic = GameObject.FindGameObjectWithTag ("GameController").GetComponent<Roulette12TimerGameLogic> ();
		m_gMiddlewheel = GameObject.Find ("Object004");
		results = (Roulette12TimerShowResults)FindObjectOfType (typeof(Roulette12TimerShowResults));
	}

	void FixedUpdate () {
		if(m_bkeepRotating){
			m_gGameLogic.GetComponent<AudioSource>().loop = false;
			// Turns the middle wheel at 40 degrees per second about its forward axis.
			m_gMiddlewheel.transform.Rotate(Vector3.forward*40 * Time.deltaTime);
		}

	}

	public void StartRotating() {
		bIsWheelStop = false;
		bHasBallCollider = false;
		StartCoroutine (Rotate ());
	}



	/**
	 *  Base wheel rotation
	 * 
	 */
	IEnumerator Rotate() {
		float elapsedTime = 0;

		while (!bHasBallCollider) {
			// The target is recomputed from the current rotation, so the wheel never reaches it
			// and keeps spinning; at speed 10 and a 0.02 s frame it moves a fifth of 20, about 4
			// degrees.
			Quaternion baseRotationAxis = Quaternion.AngleAxis(20f, Vector3.up) * transform.rotation;
			transform.rotation = Quaternion.Slerp(transform.rotation, baseRotationAxis, speed * Time.deltaTime);
			elapsedTime += Time.deltaTime;                
			// Speed falls by 2 per second and is held at 4 as its floor.
			speed -= (Time.deltaTime*2);
			if (speed < 4) {
				speed = 4;
			}

			yield return null;
		}

		StartCoroutine (FinalRotation ());
	}

	IEnumerator FinalRotation () {
	
		float elapsedTime = 0;
		// Fixed once, so each frame closes a share of the remaining gap and the wheel slows to a
		// stop.
		Quaternion  rotationAxis = Quaternion.AngleAxis (150f, Vector3.up) * transform.rotation;
		while (elapsedTime <= 5) {
			transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, 0.6f * Time.deltaTime);
			elapsedTime += Time.deltaTime;    
			m_bkeepRotating = true; 
			yield return null;
		}
		// Restores speed for the next spin.
		speed = 30;
		bIsWheelStop = true;
		results.ShowNumber (wheelResult1, "", 0);	
		gameLogic.CheckIfWheelHasStop ();
	}

	public void SetResult(int num) {
		wheelResult1 = num;
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.transform.tag == "Player") {
			bHasBallCollider = true;
		}
	}


}
