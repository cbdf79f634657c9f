/*
 * Moves the ball around the wheel and drops it into a chosen pocket. Awake maps pocket names to
 * transforms. SetPosition picks the target pocket, and OnBallAddVelocity spins the wheel, parents
 * the ball to it and starts a release timer that sets Ballfall. FixedUpdate orbits a non-kinematic
 * ball around middle until ballRotate is set, and turns on ball physics once Ballfall is set and
 * the ball is within 0.4 units of the target. Pocket triggers set ballRotate and rotSpeed to stop
 * the orbit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SpAmBallSpeedManagerMiniTimer : MonoBehaviour
{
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

    private SpAmCloseCamMiniTimer closeCam;

    public float _angularVelocity = -3;
    public float _releaseDelay = 1f;
    public float rotSpeed = 2;
    public float BallDistance;
    public bool Ballfall;


    private bool m_bFirstRotation = true;


    public Transform middle;
    public bool ballRotate;

    void Awake()
    {
        allPos = new Transform[innerWheel.childCount];

        allNumbers = new Dictionary<string, Transform>();
        //Go through all the number slots on the wheel
        for (int i = 0; i < allPos.Length; i++)
        {
            allPos[i] = innerWheel.GetChild(i);
            // Pocket objects must be named by their number, because SetPosition looks them up with
            // numberToStop.ToString(). Duplicate names make Add throw.
            allNumbers.Add(allPos[i].gameObject.name, allPos[i]);
        }

        if (bIsSpAmRoulette)
        {
            closeCam = GameObject.Find("GameLogic").GetComponent<SpAmCloseCamMiniTimer>();
        }

    }
    void Start()
    {
    }

    void FixedUpdate()
    {
        BallDistance = Vector3.Distance(_basePos.position, _ball.position);

        //Move ball towards the set pos
        if (BallDistance <= 0.4f && Ballfall && _ball.parent != null)
        {
            _ball.GetComponent<Rigidbody>().isKinematic = false;
            bMoveTowards = true;
        }

        if (!_ball.GetComponent<Rigidbody>().isKinematic && !ballRotate)
        {
            // Turns rotSpeed × 0.5 degrees per physics step. At the default rotSpeed of 2 that is
            // 1 degree per step, and a pocket trigger setting rotSpeed to 0 freezes it.
            _ball.RotateAround(middle.position, -Vector3.up, rotSpeed * 0.5f);
        }

    }

    public void SetPosition(int _numberToStop)
    {

        numberToStop = _numberToStop;

        _basePos = allNumbers[numberToStop.ToString()];

        //Set cam for closing cam to see where is the ball going
        if (bIsSpAmRoulette)
        {
            closeCam.targetPos = _basePos;
        }

    }

    IEnumerator StartRotating()
    {
        // Counts frame time until it passes _releaseDelay, which is 4 s as set in
        // OnBallAddVelocity, and only then lets the ball fall.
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
        // The wheel becomes physical and the ball kinematic, so the ball rides along as a child
        // until FixedUpdate releases it.
        _ball.GetComponent<Rigidbody>().isKinematic = true;
        speed = 2.0f;
        rotSpeed = 2;
        mRunningTime = 0;
        hasBallStop = false;
        bMoveTowards = false;

        _ball.parent = transform;
        _ball.localScale = new Vector3(16f, 16f, 16f);
        // With _angularVelocity -3, the torque is -up × -3 × 2, which is an upward acceleration of
        // 6.
        GetComponent<Rigidbody>().AddRelativeTorque(-Vector3.up * _angularVelocity * 2f, ForceMode.Acceleration);
        enabled = true;
        ballRotate = false;

        if (m_bFirstRotation)
        {
            _releaseDelay = 4f;
        }
        else
            _releaseDelay = 4f;

        m_bFirstRotation = false;

        // mRunningTime was reset above, so each call restarts the release timer from zero.
        StartCoroutine(StartRotating());

    }

}
