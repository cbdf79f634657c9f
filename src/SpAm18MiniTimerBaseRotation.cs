/*
 * Spins the roulette wheel. StartRotating clears the stop flags and runs Rotate, which eases the
 * wheel forward with a decaying speed until the ball enters its trigger. FinalRotation then eases
 * the wheel toward a fixed angle for 5 seconds and sets the static m_bkeepRotating, so Update also
 * turns the object named Object004. Finally it shows the result stored earlier by SetResult and,
 * for the timer game, tells the game logic that the wheel has stopped.
 */
using UnityEngine;
using System.Collections;

public class SpAm18MiniTimerBaseRotation : MonoBehaviour 
{
	public float speed;
	public float timeToStop;
	public bool bIsWheelStop;
	public SpAm18MiniTimerShowResults results;

	private bool bHasBallCollider;
	private int wheelResult1;

	private SpAm18MiniTimerGameLogic gameLogic;
	private GameObject m_gMiddlewheel;
	/// <summary>
	/// Static, so the flag is shared by every instance and stays set until OnDestroy clears it.
	/// </summary>
	public static bool m_bkeepRotating;

	private bool finalRotationFlag = false;

	private GameObject m_gGameLogic;

	void OnDestroy()
	{
		m_bkeepRotating = false;
	}

	public bool getFinalRotationFlag() 
	{
		return this.finalRotationFlag;
	}

	public void setFinalRotationFlag(bool flag) 
	{
		this.finalRotationFlag = flag;
	}

	void Start () 
	{
		m_gGameLogic = GameObject.FindGameObjectWithTag("GameController");
		gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<SpAm18MiniTimerGameLogic>();
		m_gMiddlewheel = GameObject.Find ("Object004");
		results = (SpAm18MiniTimerShowResults)FindObjectOfType (typeof(SpAm18MiniTimerShowResults));
	}

	void Update()
	{
		if (m_bkeepRotating) {
			m_gGameLogic.GetComponent<AudioSource> ().loop = false;
			m_gMiddlewheel.transform.Rotate (Vector3.forward * 30 * Time.deltaTime);;
		}
	}

	public void StartRotating()
	{
		bIsWheelStop = false;
		bHasBallCollider = false;;
		StartCoroutine (Rotate ());
	}

	//rotate the wheel, on ball collider, stop the wheel
	IEnumerator Rotate()
	{
		float elapsedTime = 0;
		while(!bHasBallCollider)
		{
			// The target is 20 degrees past the current rotation on every frame. With speed 10 and
			// a 0.02 s frame, the wheel covers 0.2 of that, about 4 degrees.
			Quaternion rotationAxis = Quaternion.AngleAxis (20, Vector3.up) * transform.rotation;
			transform.rotation = Quaternion.Slerp (transform.rotation, rotationAxis, (speed * Time.deltaTime));
			elapsedTime  += Time.deltaTime;
			// Speed drops by 2 per second and stops at 4. Example: from 25 it reaches 4 after
			// about 10.5 s.
			speed -= Time.deltaTime * 2;
			if(speed < 4)
			{
				speed = 4;
			}
			yield return null;
		}
		StartCoroutine (FinalRotation ());
	}

	//to stop at the desired predefined wheel number
	IEnumerator FinalRotation()
	{
		float elapsedTime = 0;
		// The target is fixed once, 150 degrees past the rotation at this point. Each frame closes
		// 1.5 * deltaTime of the remaining angle, so the wheel approaches the target without
		// reaching it exactly.
		Quaternion rotationAxis = Quaternion.AngleAxis (150, Vector3.up) * transform.rotation;
		while(elapsedTime <= 5)
		{
			transform.rotation = Quaternion.Slerp (transform.rotation, rotationAxis, 1.5f * Time.deltaTime);
			elapsedTime  += Time.deltaTime;
			m_bkeepRotating = true;
			yield return null;
		}

		// Resets speed for the next spin.
		speed = 25;
		bIsWheelStop = true;

		// SetResult must be called before this point, or the default 0 is shown.
		results.ShowNumber (wheelResult1, "", 0);
		if (gameLogic.bIsSpAm18TimerRoulette) {
			gameLogic.CheckIfWheelHasStop ();
		}
	}

	public void SetResult(int num)
	{
		wheelResult1 = num;
	}

	void OnTriggerEnter(Collider other)
	{
		// Ends the Rotate loop on its next frame.
		if (other.transform.tag == "Player") {
			bHasBallCollider = true;
		}
	}
}
