/*
 * Drives the ball. Awake maps the children of innerWheel by name. SetPosition picks the target
 * pocket and points the close camera at it. OnBallAddVelocity spins this body, makes the ball a
 * kinematic child, and starts a timer that sets Ballfall after the release delay. FixedUpdate
 * releases the ball to physics once it is within 1.5 units of the target while falling. While the
 * ball is non-kinematic and not caught, it orbits the middle. The pocket triggers share Ballfall,
 * ballRotate and rotSpeed with this class.
 */
using UnityEngine;
using System.Collections;

public class SpAm18TimerBallSpeedManager : MonoBehaviour 
{
	public float mRunningTime;
	public int numberToStop;
	public Transform _ball;
	public Transform _basePos;
	public Transform[] allPos;
	public float _angularVelocity = -3;
	public float _releaseDelay = 1;
	public Transform innerWheel;
	public bool hasBallStop;
	public bool bMoveTowards;
	public bool bIsSpAmTimerRoulette;
	public float speed;
	System.Collections.Generic.Dictionary<string, Transform> allNumbers;
	SpAm18TimerCloseCam closeCam;
	public float BallDistance;
    public bool Ballfall;
	public Transform middle;
	public bool ballRotate;
	public float rotSpeed = 2.0f;
	bool firstRotation = true;

	void Awake()
	{
		allPos = new Transform[innerWheel.childCount];
		allNumbers = new System.Collections.Generic.Dictionary<string, Transform>();
		for (int i = 0; i < allPos.Length; ++i)
		{
			allPos[i] = innerWheel.GetChild(i);
			// Dictionary.Add throws on two children with the same name.
			allNumbers.Add(allPos[i].gameObject.name, allPos[i]);
			
		}
        if (bIsSpAmTimerRoulette)
        {
            closeCam = GameObject.Find("GameLogic").GetComponent<SpAm18TimerCloseCam>();
        }
	}
    private void Start()
    {
		// Overrides the inspector values. OnBallAddVelocity later resets _releaseDelay to 4.
		speed = 0.01f;
		_releaseDelay = 5.0f;
	}
    void FixedUpdate()
    {
        BallDistance = Vector3.Distance(_basePos.position, _ball.position);
		// Needs the ball still parented. Once released, its Rigidbody stays non-kinematic until
		// OnBallAddVelocity runs again.
		if (BallDistance <= 1.5f && Ballfall && _ball.parent != null)
		{
			_ball.GetComponent<Rigidbody>().isKinematic = false;
            bMoveTowards = true;
		}
		if(!_ball.GetComponent<Rigidbody>().isKinematic && !ballRotate)
		{
			// Turns rotSpeed * 0.5 degrees each physics step. The default 2 gives 1 degree per
			// step, and a caught ball, whose rotSpeed is 0, does not move.
			_ball.RotateAround(middle.position, -Vector3.up, rotSpeed * 0.5f);
		}
	}
    public void SetPosition(int _numberToStop)
    {
        numberToStop = _numberToStop;
		// Throws KeyNotFoundException unless a child of innerWheel is named exactly by the number.
		_basePos = allNumbers[numberToStop.ToString()];
        if (bIsSpAmTimerRoulette)
            closeCam.targetPos = _basePos;
        _ball.GetComponent<Rigidbody>().freezeRotation = false;
    }
	IEnumerator StartRotating()
	{
		// mRunningTime is zeroed in OnBallAddVelocity, so with a delay of 4, Ballfall turns true
		// about 4 seconds after the spin starts.
		while (mRunningTime <= _releaseDelay)
		{
			mRunningTime += Time.deltaTime;
			yield return null;
		}
        Ballfall = true;
    }

    public void OnBallAddVelocity()
	{
        GetComponent<Rigidbody>().isKinematic = false;
        _ball.GetComponent<Rigidbody>().isKinematic = true;
        speed = 3.0f;
		rotSpeed = 2.0f;
		mRunningTime = 0f;
		hasBallStop = false;
        bMoveTowards = false;
        _ball.parent = this.transform;
		_ball.localScale = new Vector3(16.0f, 16.0f, 16.0f);
		ballRotate = false;
		// With _angularVelocity at -3, this is (0,-1,0) * -3 * 1.2 = (0,3.6,0), applied as an
		// immediate change of angular velocity.
		GetComponent<Rigidbody>().AddRelativeTorque(-Vector3.up * _angularVelocity * 1.2f, ForceMode.VelocityChange);
        this.enabled = true;
		if(firstRotation)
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
