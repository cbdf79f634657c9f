/*
 * Spins the outer wheel about Vector3.back with no audio, then stops it on the NumberToStop child.
 * The wheel first spins for two seconds while slowing down, then turns at constant speed until
 * that child sits 110 to 128 degrees from StopPosition as seen from BasePosition. An easing phase
 * then aligns the child and calls CheckIfWheelHasStop on the scene's controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TripleWheelOuterSpin : MonoBehaviour {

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
	/// The scene name decides whether TripleWheelGameLogic or TripleWheelTimerLogic is taken from
	/// the GameController-tagged object, and the other field stays null.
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
		float speed = SpinningSpeed;
		float elapsedTime = 0.0f;
		while(elapsedTime <= 2.0f)
		{
			Quaternion target = Quaternion.AngleAxis(20,Vector3.back) * transform.rotation;
			transform.rotation = Quaternion.Slerp(transform.rotation, target, speed * Time.deltaTime);
			elapsedTime += Time.deltaTime;
			speed -= Time.deltaTime * 2;
			if (speed < 5)
			{
				speed = 5;
			}
			// Waiting for the fixed update paces this phase to the physics step rather than to
			// rendering.
			yield return new WaitForFixedUpdate();
		}
		StartCoroutine (CheckFinalRotation (speed));
	}

	IEnumerator CheckFinalRotation(float speed)
	{
		// Both directions are unit vectors from BasePosition, so Vector3.Angle gives the wheel's
		// angular offset between the target number and the stop point.
		Vector3 towardsNum = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
		Vector3 towardsBall = (StopPosition.position - BasePosition.position).normalized;
		float angle = Vector3.Angle(towardsNum, towardsBall);
		do
		{
			towardsNum = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
			angle = Vector3.Angle(towardsNum, towardsBall);

			if (Vector3.Cross (towardsNum, towardsBall).y < 0)
			{
				angle -= 360;
			}
			Quaternion target = Quaternion.AngleAxis(20,Vector3.back) * transform.rotation;
			transform.rotation = Quaternion.Slerp(transform.rotation, target, speed * Time.deltaTime);
			yield return null;
		}
		while ((int)angle < 110 || (int)angle > 128);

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
			// The angle is measured after the yield, so the check sees the rotation just applied.
			// Once it falls to 0.05 degrees or less, the controller is told.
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
