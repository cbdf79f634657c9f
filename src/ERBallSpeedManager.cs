/*
 * Drives the roulette ball: it spins the wheel rigidbody, orbits the ball around the centre and
 * releases the ball to physics near the target pocket. SetPosition picks the target pocket by
 * number from the inner wheel's children. OnBallAddVelocity resets the state, adds torque, holds
 * the ball kinematic and starts StartRotating. After _releaseDelay seconds, StartRotating sets
 * Ballfall. FixedUpdate then makes the ball non-kinematic once it is within 0.4 units of the
 * target pocket. It also orbits the ball while the ball is non-kinematic and ballRotate is false,
 * until ERBallCollisionForce captures it.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ERBallSpeedManager : MonoBehaviour {
    public float RotationSpeedWhileSlow;

    public float _angularVelocity = -3f;

    public float _releaseDelay = 1.0f;
    public float mRunningTime;

    [HideInInspector]
    public float rotSpeed = 2.0f;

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

    private ERCloseCam closeCam;

    public bool Ballfall;
    public Transform middle;
    public bool ballRotate;

    private void Awake()
    {
        // Preparing wheels and position
        allPos = new Transform[innerWheel.childCount];
        allNumbers = new Dictionary<string, Transform>();

        for (int i = 0; i < allPos.Length; i++)
        {
            allPos[i] = innerWheel.GetChild(i);
            allNumbers.Add(allPos[i].gameObject.name, allPos[i]);
        }

        if (bIsSpAmRoulette)
        {
            closeCam = GameObject.Find("GameLogic").GetComponent <ERCloseCam>();
        }
    }

    void Start()
    {

        
    }

    void FixedUpdate()
    {
        if (Ballfall)
        {
            // The ball is released only when it is at most 0.4 units from the target pocket and
            // still has a parent.
            if (Vector3.Distance(_basePos.position, _ball.position) <= 0.4f)
            {
                if (_ball.parent != null)
                {
                    _ball.GetComponent<Rigidbody>().isKinematic = false;
                    bMoveTowards = true;
                }
                
            }
        }

        if (!_ball.GetComponent<Rigidbody>().isKinematic)
        {
            if (!ballRotate)
            {
                // The step is rotSpeed degrees per physics step, not scaled by time. For example,
                // rotSpeed 2 at 50 steps per second orbits about 100 degrees per second.
                _ball.RotateAround(middle.position, -Vector3.up, rotSpeed * 1.0f);
            }
        }
    }

    public void SetPosition(int _numberToStop)
    {
        numberToStop = _numberToStop;
        // Throws when no inner-wheel child is named after the number.
        _basePos = allNumbers[numberToStop.ToString()];

        if (bIsSpAmRoulette)
        {
            // closeCam exists only when bIsSpAmRoulette was set in Awake, so this guard has to
            // match that one.
            closeCam.targetPos = _basePos;
        }
        _ball.GetComponent<Rigidbody>().freezeRotation = false;
    }

    IEnumerator StartRotating()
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
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        // Kept kinematic until FixedUpdate releases it near the target pocket.
        _ball.GetComponent<Rigidbody>().isKinematic = true;

        speed = 2.0f;

        rotSpeed = RotationSpeedWhileSlow;
        // Resetting the timer restarts the full release delay for every spin.
        mRunningTime = 0;
        hasBallStop = false;
        bMoveTowards = false;
        ballRotate = false;
        _ball.parent = transform;
        _ball.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        // Acceleration mode ignores the wheel's mass. A negative _angularVelocity around -up turns
        // the wheel about +up.
        GetComponent<Rigidbody>().AddRelativeTorque(-Vector3.up * _angularVelocity, ForceMode.Acceleration);
        enabled = true;

        ballRotate = false;
        firstRotation = false;
        StartCoroutine(StartRotating());
    }
    
    bool firstRotation = true;
}
