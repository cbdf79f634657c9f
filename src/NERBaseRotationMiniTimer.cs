/*
 * Spins the roulette base until the ball touches its trigger, then eases it through a last turn
 * and reports the stored result. StartRotating launches Rotate, which loops every frame until
 * OnTriggerEnter sees the ball and then hands off to FinalRotation. SetResult must be called
 * before FinalRotation ends, because wheelResult1 is read there. The static m_bkeepRotating is
 * shared by every instance; once set, it keeps the object named Object004 turning at 30 degrees
 * per second in Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class NERBaseRotationMiniTimer : MonoBehaviour {
	public float speed;
	public float timeToStop;

	public bool bIsWheelStop;

	public NERShowResultsMiniTimer results;

	private bool bHasBallCollider;

	private int wheelResult1;

	private NERGameLogicMiniTimer gameLogic;

	GameObject m_gMiddlewheel;
	void OnDestroy()
	{
		m_bkeepRotating = false;
	}

	public static bool m_bkeepRotating=false;

	bool finalRotationFlag = false;

	GameObject m_gGameLogic;
    /// <summary>
    /// Gets final rotation flag.
    /// </summary>
    /// <returns><c>true</c> if final rotation flag; otherwise, <c>false</c>.</returns>
    public bool getFinalRotationFlag()
    {
        return finalRotationFlag;
    }
    /// <summary>
    /// set final rotation flag
    /// </summary>
    /// <param name="flag">If set to <c>true</c> flag.</param>
    public void setFinalRotationFlag(bool flag)
	{
		finalRotationFlag=flag;
	}

	void Start () {
		m_gGameLogic = GameObject.FindGameObjectWithTag("GameController");
		gameLogic = GameObject.FindGameObjectWithTag ("GameController").GetComponent<NERGameLogicMiniTimer> ();
		m_gMiddlewheel=GameObject.Find("Object004");
		results = (NERShowResultsMiniTimer)FindObjectOfType (typeof(NERShowResultsMiniTimer));
	}

	void Update () {

		if(m_bkeepRotating)
		{
			m_gGameLogic.GetComponent<AudioSource>().loop = false;
			m_gMiddlewheel.transform.Rotate(Vector3.forward*30*Time.deltaTime);
		}
	}

	public void StartRotating()
	{
		bIsWheelStop=false;
		bHasBallCollider=false;
		StartCoroutine(Rotate());
	}
	
	IEnumerator Rotate()
	{
		
		float elapsedTime = 0f;

		while (!bHasBallCollider) {
			// Each frame slerps a fraction speed*deltaTime toward 20° past the current rotation.
			// With speed 4 at 0.02 s per frame, that is 8% of 20°, about 1.6° a frame. Speed drops
			// by 2 per second but never goes below 4.
			Quaternion rotationAxis = Quaternion.AngleAxis (20, Vector3.up) * transform.rotation;
			transform.rotation = Quaternion.Slerp (transform.rotation, rotationAxis, speed * Time.deltaTime);
			elapsedTime += Time.deltaTime;
			speed -= Time.deltaTime*2;
			if (speed < 4)
				speed = 4;

			yield return null;
		}

		StartCoroutine (FinalRotation());
	}

	IEnumerator FinalRotation()
	{
		float elapsedTime = 0f;

		// The 150° target is fixed once, so the turn eases out and settles near it over the 3 s
		// loop.
		Quaternion rotationAxis = Quaternion.AngleAxis (150, Vector3.up) * transform.rotation;

		while (elapsedTime <= 3f) {
			transform.rotation = Quaternion.Slerp (transform.rotation, rotationAxis, 1.5f * Time.deltaTime);
			elapsedTime += Time.deltaTime;
			m_bkeepRotating=true;
			yield return null;

		}

		// Resets speed so the next StartRotating begins fast again.
		speed=20;
		bIsWheelStop=true;
		results.ShowNumber (wheelResult1,"", 0);
		if(gameLogic.bIsSpAmRoulette)
		{
			gameLogic.CheckIfWheelHasStop();
		}
	}

	public void SetResult(int num)
	{
		wheelResult1=num;
	}

	void OnTriggerEnter(Collider other)
	{	
		if(other.transform.tag=="Player")
		bHasBallCollider = true;

	}
}
