/*
 * Drives the ball's spin and its drop into a chosen pocket. Awake indexes the inner wheel's
 * children by name, and SetPosition picks the target pocket from that index. When bIsSpAmRoulette
 * is set, SetPosition also hands the target to the close-up camera. OnBallAddVelocity launches a
 * spin and starts a coroutine that sets Ballfall once _releaseDelay has passed. FixedUpdate then
 * orbits the ball around middle and releases its physics when it is near the target. ballRotate
 * and Ballfall are also written by the pocket triggers, which end the orbit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SpAmBallSpeedManagerTimer : MonoBehaviour {
	
	public float 			mRunningTime;
	public int 				numberToStop;
	public Transform 		_ball;
	public Transform 		_basePos;
	public Transform[] 		allPos;
	public Transform 		innerWheel;
	public bool 			hasBallStop;
	public bool 			bMoveTowards;
	public bool 			bIsSpAmRoulette;
	public float 			speed;
	public float            rotSpeed    	= 2;
	Dictionary<string,Transform>		allNumbers;
	SpAmCloseCamTimer 					closeCam;
	
	private bool 			m_bFirstRotation  = true;
	
	public float 			BallDistance;
	public float 			_angularVelocity 	= -3f;
	public float 			_releaseDelay 		= 1f;
	public bool 			Ballfall			= false;
	
	public Transform 		middle;
	public bool 			ballRotate;

	void Awake () 
	{
		// Child names become dictionary keys, so two children with the same name make Add throw
		// here.
		allPos = new Transform[innerWheel.childCount];
		allNumbers = new Dictionary<string,Transform>();
		for(int i=0; i< allPos.Length;i++)
		{
			allPos[i] = innerWheel.GetChild(i);
			allNumbers.Add(allPos[i].gameObject.name,allPos[i]);
		}

		if(bIsSpAmRoulette)
			closeCam = GameObject.Find("GameLogic").GetComponent<SpAmCloseCamTimer>();
	}

	void Start () 
	{

	}

	void FixedUpdate()
	{
		BallDistance = Vector3.Distance(_basePos.position, _ball.position);
		// The ball is released only when Ballfall is set, it is still parented, and it is within
		// 0.4 units of the target pocket.
		if (BallDistance <= 0.4f && Ballfall && _ball.parent != null)
		{
			_ball.GetComponent<Rigidbody>().isKinematic = false;
			bMoveTowards  = true;
		}
		if(!_ball.GetComponent<Rigidbody>().isKinematic && !ballRotate)
		{
			_ball.RotateAround(middle.position, -Vector3.up, rotSpeed * 0.5f);
		}

	}
	
	public void SetPosition(int _numberToStop)
	{
		numberToStop = _numberToStop;
		// Throws KeyNotFoundException if no inner-wheel child has that name; for example, 7 looks
		// up the child named "7".
		_basePos = allNumbers[numberToStop.ToString()];
		if(bIsSpAmRoulette)
			closeCam.targetPos = _basePos;
	}
	
	IEnumerator StartRotating()
	{
		// mRunningTime is reset in OnBallAddVelocity, so with _releaseDelay at 4, Ballfall turns
		// true after about 4 seconds of frames.
		while(mRunningTime <= _releaseDelay)
		{
			mRunningTime+= Time.deltaTime;
			yield return null;
		}
		Ballfall = true;
	}
	
	public void OnBallAddVelocity()
	{
		gameObject.GetComponent<Rigidbody>().isKinematic = false;
		_ball.GetComponent<Rigidbody>().isKinematic = true;
		
		speed 			= 2f;
		rotSpeed 		= 2f;
		mRunningTime 	= 0;

		hasBallStop 	= false;
		bMoveTowards 	= false;
		_ball.parent  	= transform;
		_ball.localScale = new Vector3(16f, 16f, 16f);
		GetComponent<Rigidbody>().AddRelativeTorque (-Vector3.up * (_angularVelocity * 2f), ForceMode.Acceleration);
		enabled 	   = true;
		ballRotate 	= false;
		if(m_bFirstRotation)
		{
			_releaseDelay 			= 4f;
		}
		else
		{
			_releaseDelay 			= 4f;
		}
		m_bFirstRotation = false;
		StartCoroutine(StartRotating());
	}
}
