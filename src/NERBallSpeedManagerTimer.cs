/*
 * Moves the ball around the wheel centre and drops it into the target pocket. SetPosition picks
 * the pocket first. OnBallAddVelocity starts a spin: it makes the ball kinematic, parents it to
 * the wheel, spins the wheel with torque, and starts a coroutine that sets Ballfall after
 * _releaseDelay seconds. FixedUpdate makes the ball non-kinematic once it is within 0.4 units of
 * the target pocket. While the ball is non-kinematic and ballRotate is false, FixedUpdate orbits
 * it around middle. The pocket triggers set ballRotate to end the orbit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NERBallSpeedManagerTimer : MonoBehaviour
{

	public float _angularVelocity = -3;
	public float _releaseDelay = 1;

	[HideInInspector]
	public float rotSpeed = 2;

	public float RotationSpeedWhileSlow;
	public float mRunningTime;
	public int numberToStop;
	public Transform _ball;
	public Transform _basePos;
	public Transform[] allPos;
	public Transform innerWheel;
	public bool hasBallStop;
	public bool bMoveTowards;
	public bool bIsSpAmRoulette;
	bool m_bFirstRotation = true;
	public float speed;

	Dictionary<string ,Transform> allNumbers;
	NERCloseCamTimer closeCam;

	public bool Ballfall = false;

	public Transform middle;

	public bool ballRotate = false;

	void Awake ()
	{
		// Each child of the inner wheel is indexed by its name, and a duplicate name makes
		// Dictionary.Add throw.
		allPos = new Transform[innerWheel.childCount];
		allNumbers = new Dictionary<string, Transform>();
		for (int i = 0; i < allPos.Length; i++)
		{
			allPos[i] = innerWheel.GetChild(i);
			allNumbers.Add(allPos[i].gameObject.name,allPos[i]);
		}
		if(bIsSpAmRoulette)
		{
			closeCam = GameObject.Find("GameLogic").GetComponent<NERCloseCamTimer>();
		}
	}

	void Start()
	{
		
	}

	void FixedUpdate ()
	{

		if (Ballfall)
		{
			if (Vector3.Distance (_basePos.position, _ball.position) <= 0.4f)
			{
				if(_ball.parent != null)
				{
					_ball.GetComponent<Rigidbody>().isKinematic = false;
					bMoveTowards = true;	
				}
			}
		}

		if(!_ball.GetComponent<Rigidbody>().isKinematic && !ballRotate)
		{
			// Turns the ball by rotSpeed degrees per physics step about the downward axis through
			// middle.
			_ball.RotateAround(middle.position, -Vector3.up,rotSpeed *1);


		}
	}

	public void SetPosition(int _numberToStop)
	{
		numberToStop = _numberToStop;
		// Pockets are looked up by the number's string form, so a number with no child of that
		// name throws KeyNotFoundException.
		_basePos = allNumbers[numberToStop.ToString()];
		if(bIsSpAmRoulette)
		{
			closeCam.targetPos = _basePos;
			_ball.GetComponent<Rigidbody>().freezeRotation = false;

		}
	}

	IEnumerator StartRotating()
	{
		// mRunningTime is reset to 0 by OnBallAddVelocity, so with _releaseDelay 1 the ball is
		// released about one second after the spin starts.
		while (mRunningTime <= _releaseDelay)
		{
			mRunningTime += Time.deltaTime;
			yield return null;
		}
		Ballfall = true;
	}

	public void OnBallAddVelocity()
	{
		
		gameObject.GetComponent<Rigidbody>().isKinematic = false;
		_ball.GetComponent<Rigidbody>().isKinematic = true;
		speed = 2.0f;

		rotSpeed = RotationSpeedWhileSlow;

		mRunningTime = 0;
		hasBallStop = false;
		bMoveTowards = false;
		_ball.parent = transform;
		_ball.localScale = new Vector3(0.4f,0.4f,0.4f);
		// VelocityChange adds angular velocity without regard to mass, so with the default -3 the
		// wheel gains +3 rad/s about its local up axis.
		GetComponent<Rigidbody>().AddRelativeTorque(-Vector3.up*_angularVelocity, ForceMode.VelocityChange);
		enabled = true;
		ballRotate = false;
		m_bFirstRotation = false;
		StartCoroutine(StartRotating());
	}
}
