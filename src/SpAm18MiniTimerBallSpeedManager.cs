/*
 * Drives the roulette ball. OnBallAddVelocity applies torque to the wheel body, holds the ball
 * kinematic and starts a timer. When the release delay passes, the timer sets Ballfall.
 * FixedUpdate then makes the ball physical once it is within 1.5 units of the target pocket that
 * SetPosition chose. While the ball is non-kinematic and ballRotate is false, it orbits the middle
 * point. The pocket triggers set ballRotate and rotSpeed to stop it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpAm18MiniTimerBallSpeedManager : MonoBehaviour 
{
	public float _angularVelocity = -3.0f;
	public float _releaseDelay = 1f;
	public float rotSpeed = 2.0f;

	private bool firstRotation = true;

	public float mRunningTime;
	public int numberToStop;

	public Transform _ball;
	public Transform _basePos;
	public Transform[] allPos;
	public Transform innerWheel;

	public bool hasBallStop;
	public bool bMoveTowards;

	public bool bIsSpAmTimerRoulette;

	public float speed;

	private Dictionary<string, Transform> allNumbers;
	private SpAm18MiniTimerCloseCam closeCam;

	public float BallDistance;
	public bool Ballfall;
	public Transform middle;
	public bool ballRotate;
	// Use this for initialization
	void Awake () 
	{
		// Indexes the inner wheel's children by name. A duplicate name makes Dictionary.Add throw.
		allPos = new Transform[innerWheel.childCount];
		allNumbers = new Dictionary<string, Transform>();
		for (int i = 0; i < allPos.Length; i++) 
		{
			allPos[i] = innerWheel.GetChild(i);
			allNumbers.Add(allPos[i].gameObject.name, allPos[i]);
		}

		if(bIsSpAmTimerRoulette)
		{
			// Only the timer variant looks for an object named GameLogic to steer the close
			// camera.
			closeCam = GameObject.Find("GameLogic").GetComponent<SpAm18MiniTimerCloseCam>();
		}
	}

	void Start()
	{
		speed = 0.01f;
		// Start overwrites any inspector values for speed and the delay.
		_releaseDelay = 5.0f;
	}

	void FixedUpdate()
	{
		BallDistance = Vector3.Distance (_basePos.position, _ball.position);
		if (BallDistance <= 1.5f && Ballfall && _ball.parent != null)
		{
			_ball.GetComponent<Rigidbody> ().isKinematic = false;
			bMoveTowards = true;
		}
			
		if (!_ball.GetComponent<Rigidbody> ().isKinematic && !ballRotate) 
		{
			// Orbits by rotSpeed * 0.5 degrees per physics step. With rotSpeed 2 and Unity's
			// default 0.02 s step, that is 1 degree per step, or 50 degrees a second.
			_ball.RotateAround (middle.position, -Vector3.up, rotSpeed * 0.5f);
		}
	}

	public void SetPosition(int _numberToStop)
	{
		numberToStop = _numberToStop;
		// The number's text must match a child's name, or the lookup throws KeyNotFoundException.
		// Example: 7 looks up "7".
		_basePos = allNumbers [numberToStop.ToString()];
		if(bIsSpAmTimerRoulette)
		{
			closeCam.targetPos = _basePos;
		}
				
		_ball.GetComponent<Rigidbody> ().freezeRotation = false;
	}

	IEnumerator StartRotating()
	{
		// mRunningTime is reset in OnBallAddVelocity. With a 4 s delay, Ballfall is set on the
		// first frame after 4 s have passed.
		while(mRunningTime <= _releaseDelay)
		{
			mRunningTime += Time.deltaTime;
			yield return null;
		}
		Ballfall = true;
	}

	public void OnBallAddVelocity() 
	{
		gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		_ball.GetComponent<Rigidbody> ().isKinematic = true;
		speed = 3f;
		rotSpeed = 2;
		this.mRunningTime = 0f;
		hasBallStop = false;
		bMoveTowards = false;
		_ball.parent = transform;
		_ball.localScale = new Vector3 (16, 16, 16);
		ballRotate = false;
		// The spin comes from torque on this object's Rigidbody, which is made non-kinematic just
		// above.
		GetComponent<Rigidbody>().AddRelativeTorque (-Vector3.up * _angularVelocity * 1.2f, ForceMode.Acceleration);
		this.enabled = true;

		// Either branch gives a 4 s delay, replacing the 5 s set in Start.
		if (firstRotation)
		{
			_releaseDelay = 4.0f;
		} 
		else 
		{
			_releaseDelay = 4.0f;
		}
		firstRotation = false;

		StartCoroutine(StartRotating());
	}
}
