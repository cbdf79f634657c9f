/*
 * Drives the ball's orbit around the wheel and its release into the winning pocket.
 * OnBallAddVelocity starts a spin and, after _releaseDelay seconds, sets Ballfall. SetPosition
 * chooses the target pocket by number. FixedUpdate orbits the ball around middle until a pocket's
 * CRBallCollisionForce sets ballRotate and zeroes rotSpeed.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRBallSpeedManager : MonoBehaviour
{
	public float _angularVelocity = -3f;

	public float _releaseDelay = 1f;

	[HideInInspector]
	public float rotSpeed = 2f;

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

	public float speed;

	private Dictionary<string, Transform> allNumbers;

	private bool firstRotation = true;

	private CRCloseCam closeCam;

	public bool Ballfall;

	public Transform middle;

	public bool ballRotate;

	private void Awake()
	{
		allPos = new Transform[innerWheel.childCount];
		allNumbers = new Dictionary<string, Transform>();
		for (int i = 0; i < allPos.Length; i++)
		{
			allPos[i] = innerWheel.GetChild(i);
			// Pockets are looked up by child name, so names must be unique; a duplicate name makes
			// Dictionary.Add throw.
			allNumbers.Add(allPos[i].gameObject.name, allPos[i]);
		}
		if (bIsSpAmRoulette)
		{
			closeCam = GameObject.Find("GameLogic").GetComponent<CRCloseCam>();
		}
	}

	private void Start()
	{
	}

	private void FixedUpdate()
	{
		// Once the ball is released and within 0.4 units of the target pocket, it stops being
		// kinematic, so physics and the pocket trigger can act on it.
		if (Ballfall && Vector3.Distance(_basePos.position, _ball.position) <= 0.4f && _ball.parent != null)
		{
			_ball.GetComponent<Rigidbody>().isKinematic = false;
			bMoveTowards = true;
		}
		if (!_ball.GetComponent<Rigidbody>().isKinematic && !ballRotate)
		{
			// rotSpeed is the number of degrees turned per physics step, about the negative up
			// axis.
			_ball.RotateAround(middle.position, -Vector3.up, rotSpeed * 1f);
		}
	}

	public void SetPosition(int _numberToStop)
	{
		numberToStop = _numberToStop;
		// For example, 17 looks up the child named "17"; a number with no matching child throws
		// KeyNotFoundException.
		_basePos = allNumbers[numberToStop.ToString()];
		if (bIsSpAmRoulette)
		{
			closeCam.targetPos = _basePos;
		}
		_ball.GetComponent<Rigidbody>().freezeRotation = false;
	}

	private System.Collections.IEnumerator StartRotating()
	{
		while (mRunningTime <= _releaseDelay)
		{
			mRunningTime += Time.deltaTime;
			yield return null;
		}
		Ballfall = true;
	}

	public void OnBallAddVelocity()
	{
		base.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		_ball.GetComponent<Rigidbody>().isKinematic = true;
		speed = 2f;
		rotSpeed = RotationSpeedWhileSlow;
		mRunningTime = 0f;
		hasBallStop = false;
		bMoveTowards = false;
		ballRotate = false;
		_ball.parent = base.transform;
		_ball.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		// With the default _angularVelocity of -3, the impulse is +3 along the local up axis.
		GetComponent<Rigidbody>().AddRelativeTorque(-Vector3.up * _angularVelocity, ForceMode.Impulse);
		base.enabled = true;
		ballRotate = false;
		firstRotation = false;
		StartCoroutine(StartRotating());
	}
}
