/*
 * Spins the wheel. StartRotating starts Rotate, which each frame slerps toward 20 degrees ahead
 * and slows down until the ball enters this trigger. FinalRotation then eases toward 150 degrees
 * ahead for 3 seconds and sets the static flag that makes Update spin Object004 at 30 degrees a
 * second. At the end it sets bIsWheelStop. SetResult stores the number that ShowResultAnimSprite
 * later displays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpAm18BaseRotation : MonoBehaviour {
	GameObject m_gMiddlewheel;
	GameObject m_gGameLogic;
	public float speed;
	public float timeToStop;
	public bool bIsWheelStop = false;
	public SpAm18ShowResults results;
	bool bHasBallCollider = false;
	int wheelResult1;
	SpAm18GameLogic gameLogic;
	
	/// <summary>
	/// Static, so it is shared by every instance, and it is cleared on destroy so a reloaded scene
	/// does not start out spinning.
	/// </summary>
	public static bool m_bkeepRotating = false;

	void OnDestroy()
	{
		m_bkeepRotating = false;
	}
	
	void Start ()
	{
		m_gGameLogic=GameObject.FindGameObjectWithTag ("GameController");
		gameLogic = GameObject.FindGameObjectWithTag ("GameController").GetComponent<SpAm18GameLogic>();
		results = (SpAm18ShowResults)GameObject.FindObjectOfType(typeof(SpAm18ShowResults));
		m_gMiddlewheel = GameObject.Find ("Object004");
	}

	void Update()
	{
		if (m_bkeepRotating) {
			m_gGameLogic.GetComponent<AudioSource> ().loop = false;
			m_gMiddlewheel.transform.Rotate (Vector3.forward * 30 * Time.deltaTime);
		}
	}

	public void StartRotating() {
		bIsWheelStop = false;
		bHasBallCollider = false;
		StartCoroutine (Rotate ());
	}
	
	IEnumerator Rotate ()
	{
		float elapsedTime = 0;
		while (!bHasBallCollider) {
			Quaternion rotationAxis = Quaternion.AngleAxis (20, Vector3.up) * transform.rotation;
			transform.rotation = Quaternion.Slerp (transform.rotation, rotationAxis, speed * Time.deltaTime);
			elapsedTime += Time.deltaTime;
			// Speed drops by 2 per second down to a floor of 4: starting at 25, it reaches 4 after
			// 10.5 s.
			speed -= (Time.deltaTime * 2);
			if (speed < 4) {
				speed = 4;
			}
			yield return null;
		}
		StartCoroutine (FinalRotation ());
	}

	IEnumerator FinalRotation()
	{
		float elapsedTime = 0f;
		Quaternion rotationAxis = Quaternion.AngleAxis (150, Vector3.up) * transform.rotation;
		while (elapsedTime <= 3f) {
			transform.rotation = Quaternion.Slerp (transform.rotation, rotationAxis, 1.2f * Time.deltaTime);
			elapsedTime += Time.deltaTime;
			m_bkeepRotating = true;
			yield return null;
		}
		// Restores the start speed for the next Rotate.
		speed = 25;
		bIsWheelStop = true;
	}

	public void SetResult (int num) {
		wheelResult1 = num;
	}

	void OnTriggerEnter(Collider other){
		if (other.transform.tag == "Player") {
			bHasBallCollider = true;
			// Expects the ball's parent to carry SpAm18BallSpeedManager.
			other.transform.parent.GetComponent<SpAm18BallSpeedManager> ().speed = 0;
		}
	}

	/// <summary>
	/// Shows the number stored by SetResult, with empty spacing and wheel number 0.
	/// </summary>
	public void ShowResultAnimSprite () {
		results.ShowNumber (wheelResult1, "",0);
}
}
