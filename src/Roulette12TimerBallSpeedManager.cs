/*
 * Runs the ball: OnBallAddVelocity spins this body with torque, parents the ball kinematically to
 * it and starts a timer that sets Ballfall after _releaseDelay. FixedUpdate then releases the
 * ball's physics once it is within 0.3 units of the target pocket, and orbits it around middle
 * while it is non-kinematic and not held by a pocket. SetPosition must be called with the result
 * so the target pocket and the close camera's target are known.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Roulette12TimerBallSpeedManager : MonoBehaviour {

	public float							mRunningTime;

	public int								numberToStop;
	public Transform						_ball;
	public Transform             			_basePos;

	public Transform[]                      allPos;
	public Transform 						innerWheel;
	public bool			 					hasBallStop;
	public bool 							bMoveTowards;
	public bool 							bIsSpRoulette12;

	public float 							_angularVelocity = -3f;
	public float							_releaseDelay = 1f;
	public float 							rotSpeed = 2;
	public float 							speed;
	private Dictionary<string, Transform> 	allNumbers;

	private bool firstRotation = true;

	private Roulette12TimerCloseCam closeCam;

	void Awake() {
		// Pockets are keyed by child name, so names must be unique or Add throws.
		allPos = new Transform[innerWheel.childCount];
		allNumbers = new Dictionary<string, Transform> ();
		for (int i = 0; i < allPos.Length; i++) {
			allPos [i] = innerWheel.GetChild (i);
		    allNumbers.Add (allPos[i].gameObject.name, allPos[i]);
		}

		closeCam = GameObject.Find ("GameLogic").GetComponent<Roulette12TimerCloseCam> ();
	}

	void Start () {
		speed = .01f;
		_releaseDelay = UnityEngine.Random.Range(4, 4);

	}

	public float BallDistance;
	public bool Ballfall;

	public Transform middle;
	public bool ballRotate;

	void FixedUpdate () {
		BallDistance = Vector3.Distance(_basePos.position,_ball.position);
		// Needs Ballfall and a parent, so release only happens after the delay and while the ball
		// is still attached.
		if(BallDistance <=0.3f && Ballfall && _ball.parent != null)
		{
			_ball.GetComponent<Rigidbody>().isKinematic = false;
			bMoveTowards = true;
			
		}

		if(!_ball.GetComponent<Rigidbody>().isKinematic && !ballRotate)
		{
			_ball.RotateAround(middle.position, -Vector3.up, rotSpeed * 0.5f);
		}
	}
	public void SetPosition(int _numberToStop ) {
		//find number .
		numberToStop = _numberToStop;

		// The number is turned into a child name, so a number with no pocket of that name throws
		// KeyNotFoundException.
		_basePos = allNumbers [numberToStop.ToString ()];

		//set up cam position

		closeCam.targetPos = _basePos;
	}

	/// <summary>
	/// Counts real frame time until it passes _releaseDelay, then lets the ball fall; mRunningTime
	/// is zeroed before each start.
	/// </summary>
	IEnumerator StartRotating() {
		while (mRunningTime <= _releaseDelay) {
			mRunningTime += Time.deltaTime;
			yield return null;
		}

		Ballfall = true;
	}

	public void OnBallAddVelocity() {
		this.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		_ball.GetComponent<Rigidbody>().isKinematic = true;
		speed = 2;
	
		rotSpeed = 2;
		mRunningTime = 0;
		hasBallStop = false;
		bMoveTowards = false;
		ballRotate = false;
		_ball.parent = transform;
		_ball.localScale = new Vector3 (18, 18, 18);
		// With _angularVelocity at -3, -up times -3 times 1.2 gives an instant angular velocity
		// change of 3.6 about the up axis.
		GetComponent<Rigidbody> ().AddRelativeTorque (-Vector3.up * _angularVelocity * 1.2f, ForceMode.VelocityChange);
		this.enabled = true;
		// The first spin releases after 3 s, every later one after 4 s.
		if (firstRotation) {
			_releaseDelay = 3;
		} else {
			_releaseDelay = 4;
		}
		firstRotation = false;
		StartCoroutine (StartRotating ());
	}
}
