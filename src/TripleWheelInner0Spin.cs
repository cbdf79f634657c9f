/*
 * Spins one wheel with looping spin audio and stops it on the child named by NumberToStop, which
 * must be set before StartRotating. Rotate slows the wheel down over about two seconds.
 * CheckFinalRotation keeps it turning until that child reaches an angular window relative to
 * StopPosition. ToBall then eases the child into line and reports the stop to the scene's
 * controller. Each stage starts the next as a new coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TripleWheelInner0Spin : MonoBehaviour {

	public Transform[] childObjects;
	public Transform BasePosition;
	public Transform StopPosition;
	public Transform NumberPositions;
	public int NumberToStop{ get; set; }
	private TripleWheelGameLogic gameLogic;
	private TripleWheelTimerLogic gameLogicTimer;
	private Dictionary<string, Transform> allNumbers;
	public float SpinningSpeed = 15;
	/// <summary>
	/// Children are keyed by GameObject name, so lookups by NumberToStop.ToString() need children
	/// named as integers like "7", and a duplicate name makes Add throw. Only the controller
	/// matching the scene name is set, and every later use repeats the same scene check.
	/// </summary>
	void Awake(){
		allNumbers = new Dictionary<string, Transform> ();
		for(int i = 0; i<childObjects.Length; i++)
		{
			allNumbers.Add (childObjects[i].gameObject.name, childObjects[i]);
		}
		if (Application.loadedLevelName == "TripleWheel")
		{
			gameLogic = GameObject.FindGameObjectWithTag ("GameController").GetComponent<TripleWheelGameLogic> ();
		}
		else
		{
			gameLogicTimer = GameObject.FindGameObjectWithTag ("GameController").GetComponent<TripleWheelTimerLogic> ();
		}
	}

	public void StartRotating(){
		StartCoroutine (Rotate ());
	}

	IEnumerator Rotate()
	{
		if (Application.loadedLevelName == "TripleWheel")
		{
			GetComponent<AudioSource> ().clip = gameLogic.SpinSounds;
		}
		else
		{
			GetComponent<AudioSource> ().clip = gameLogicTimer.SpinSounds;
		}
		GetComponent<AudioSource> ().Play ();
		GetComponent<AudioSource> ().loop = true;
		float speed = SpinningSpeed;
		float elapsedTime = 0.0f;
		while(elapsedTime <= 2.0f)
		{
			// Slerp with t = speed * deltaTime turns a fraction of the 20 degrees each step: speed
			// 15 at deltaTime 0.02 gives t 0.3, about 6 degrees. Speed falls by 2 per second, so
			// the default 15 ends near 11.
			Quaternion target = Quaternion.AngleAxis(20,Vector3.back) * transform.rotation;
			transform.rotation = Quaternion.Slerp(transform.rotation, target, speed * Time.deltaTime);
			elapsedTime += Time.deltaTime;
			speed -= Time.deltaTime * 2;
			if (speed < 5)
			{
				speed = 5;
			}
			yield return new WaitForFixedUpdate();
		}
		StartCoroutine (CheckFinalRotation (speed));
	}

	IEnumerator CheckFinalRotation(float speed)
	{
		Vector3 towardsNum = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
		Vector3 towardsBall = (StopPosition.position - BasePosition.position).normalized;
		float angle = Vector3.Angle(towardsNum, towardsBall);
		do
		{
			towardsNum = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
			angle = Vector3.Angle(towardsNum, towardsBall);

			// A negative cross y makes the angle negative, and a negative angle never passes the
			// exit test. That test truncates to an int and accepts 110 to 128, so 128.9 passes and
			// 129.0 does not.
			if (Vector3.Cross (towardsNum, towardsBall).y < 0)
			{
				angle -= 360;
			}
			Quaternion target = Quaternion.AngleAxis(20,Vector3.back) * transform.rotation;
			transform.rotation = Quaternion.Slerp(transform.rotation, target, speed * Time.deltaTime);
			yield return null;
		}
		while ((int)angle < 110 || (int)angle > 128);
		// Turning off looping lets the current clip play out instead of cutting it off.
		GetComponent<AudioSource> ().loop = false;
		StartCoroutine (ToBall (speed, angle));
	}

	IEnumerator ToBall(float rotateSpeed, float angle)
	{
		Vector3 towardsBall = (StopPosition.position - BasePosition.position).normalized;
		do
		{
			Quaternion target = Quaternion.AngleAxis(angle, Vector3.back) * transform.rotation;
			transform.rotation = Quaternion.Lerp(transform.rotation, target, 2 * Time.deltaTime);
			yield return null;
			Vector3 towardsNum = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
			// Vector3.Angle is unsigned, so the loop ends once the number is within 0.05 degrees
			// on either side.
			angle = Vector3.Angle(towardsNum, towardsBall);
		}
		while (angle > 0.05f);
		if (Application.loadedLevelName == "TripleWheel")
		{
			gameLogic.CheckIfWheelHasStop ();
		}
		else
		{
			gameLogicTimer.CheckIfWheelHasStop ();
		}
		yield return null;
	}
}
