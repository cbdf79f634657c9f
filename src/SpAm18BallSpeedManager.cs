/*
 * Moves the ball around the wheel. Awake indexes innerWheel's children by name, SetPosition
 * chooses the target pocket, and OnBallAddVelocity spins this body with the ball riding on it
 * kinematically. It then starts a coroutine that sets Ballfall after _releaseDelay. Once the ball
 * is falling and within 1.5 units of the target, FixedUpdate makes it non-kinematic and orbits it
 * around middle until a pocket sets ballRotate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpAm18BallSpeedManager : MonoBehaviour {
	public float _angularVelocity = -3f;
	public float _releaseDelay=1f;
	public float mRunningTime;
	public int numberToStop;
	public Transform _ball;
	public Transform _basePos;
	public Transform[] allPos;
	public Transform innerWheel;
	public float rotSpeed = 2;
	
	public bool hasBallStop = false;
	public bool bMoveTowards = false;
	public bool bIsSpAm18Roulette=false;
	public float speed=1;

	Dictionary<string,Transform> allNumbers;

	SpAm18CloseCam closeCam;

	public float BallDistance;
	private bool firstRotation=true;
	public bool Ballfall=false;
	public Transform middle;
	public bool ballRotate = false;
	void Awake() {
		// innerWheel must be assigned before Awake, and two children with the same name would make
		// Add throw.
		allPos = new Transform[innerWheel.childCount];
		allNumbers = new Dictionary<string, Transform> ();
		for (int j = 0; j < allPos.Length; j++) {
			allPos [j] = innerWheel.GetChild (j);
			allNumbers.Add (allPos [j].gameObject.name, allPos [j]);
		}

		// closeCam is looked up only under this flag, and SetPosition touches it only under the
		// same flag.
		if (bIsSpAm18Roulette) {
			closeCam = GameObject.Find ("GameLogic").GetComponent<SpAm18CloseCam> ();
		}

	}

	void Start() {
		// These override any inspector values of speed and _releaseDelay.
		speed = 0.01f;
		_releaseDelay = 4;
	}

	void FixedUpdate() {
		BallDistance = Vector3.Distance (_basePos.position,_ball.position);
		// The parent check stops the release once a pocket trigger has taken the ball.
		if (BallDistance <= 1.5f && Ballfall && _ball.parent!=null) {
			_ball.GetComponent<Rigidbody> ().isKinematic = false;
			bMoveTowards = true;
		}

		if (!_ball.GetComponent<Rigidbody> ().isKinematic && !ballRotate) {
			// With rotSpeed 2 the ball moves 1 degree per physics step, which is 50 degrees a
			// second at Unity's default 0.02 s fixed step.
			_ball.RotateAround (middle.position, -Vector3.up, rotSpeed * 0.5f);
		}
	}

	public void SetPosition(int _numberToStop){
		numberToStop = _numberToStop;
		// A number with no child of that name throws KeyNotFoundException.
		_basePos = allNumbers [numberToStop.ToString ()];
		if (bIsSpAm18Roulette) {
			closeCam.targetPos = _basePos;
		}
	}

	IEnumerator StartRotating()
	{
		// mRunningTime is reset in OnBallAddVelocity, so with a delay of 4 Ballfall turns true
		// about four seconds after each spin starts.
		while (mRunningTime <= _releaseDelay)
		{
			mRunningTime += Time.deltaTime;
			yield return null;
		}
		Ballfall = true;
	}
		
	public void OnBallAddVelocity()
	{
		gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		// The ball is kinematic while parented to the spinning body, so it rides along until
		// FixedUpdate releases it near the target.
		_ball.GetComponent<Rigidbody> ().isKinematic = true;
		speed = 3;
		rotSpeed = 2;
		mRunningTime = 0f;
		hasBallStop = false;
		bMoveTowards = false;
		ballRotate = false;

		_ball.parent = transform;
		_ball.localScale = new Vector3 (16,16,16);
		ballRotate = false;
		GetComponent<Rigidbody>().AddRelativeTorque(-Vector3.up * _angularVelocity * 1.2f, ForceMode.Impulse);
		this.enabled = true;

		if (firstRotation) {
			_releaseDelay = 4;
		} else {
			_releaseDelay = 4;
		}
		firstRotation = false;
		StartCoroutine (StartRotating ());
	}
}
