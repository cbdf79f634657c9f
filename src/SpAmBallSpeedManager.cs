/*
 * Drives the roulette ball for one spin. OnBallAddVelocity resets the state, parents the ball to
 * this spinning body and starts a timer, and after _releaseDelay seconds Ballfall is set.
 * FixedUpdate then orbits the ball around the middle until it nears the target pocket chosen by
 * SetPosition, and hands it to physics. Pocket triggers set ballRotate to end the orbit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SpAmBallSpeedManager : MonoBehaviour
{
    public float mRunningTime = 0f;
    public int numberToStop;
    public float _angularVelocity = -3f;
    public float _releaseDelay = 1f;
    public Transform _ball;
    public Transform _basePos;
    public Transform[] allPos;
    public Transform innerWheel;
    public Transform middle;
    bool firstRotation = true;
    public bool hasBallStop;

    public bool bMoveTowards;
    public bool bIsSpAmRoulette;

    Dictionary<string, Transform> allNumbers;
    SpAmCloseCam closeCam;

    public float rotSpeed = 2f;
    public float BallDistance;
    public bool Ballfall;

    public bool ballRotate;
    void Awake()
    {
        allPos = new Transform[innerWheel.childCount];
        allNumbers = new Dictionary<string, Transform>();

        // Pocket names must be unique, because Dictionary.Add throws on a repeated key.
        for (int i = 0; i < allPos.Length; i++)
        {
            allPos[i] = innerWheel.GetChild(i);
            allNumbers.Add(allPos[i].gameObject.name, allPos[i]);
        }

        if (bIsSpAmRoulette)
        {
            closeCam = GameObject.Find("GameLogic").GetComponent<SpAmCloseCam>();
        }
    }

    public float speed;
    void Start( )
    {
        speed = 0.01f;
        _releaseDelay = 4f;
    }

    void FixedUpdate()
    {
        BallDistance = Vector3.Distance(_basePos.position, _ball.position);
        // Within 0.4 units of the target pocket, while falling and still parented, the ball stops
        // being kinematic so physics can drop it in.
        if (BallDistance <= 0.4f && Ballfall && _ball.parent != null)
        {
            _ball.GetComponent<Rigidbody>().isKinematic = false;
            bMoveTowards = true;
        }

        if (!_ball.GetComponent<Rigidbody>().isKinematic && !ballRotate)
        {
            // With rotSpeed 2, the ball turns 1 degree around the middle per physics step.
            _ball.RotateAround(middle.position, -Vector3.up, rotSpeed * 0.5f);
        }
    }

    public void SetPosition(int _numberToStop)
    {
        numberToStop = _numberToStop;
        // Throws if no innerWheel child is named with this number.
        _basePos = allNumbers[numberToStop.ToString()];

        if(bIsSpAmRoulette)
           closeCam.targetPos = _basePos;
    }

    IEnumerator StartRotating()
    {
        while (mRunningTime <= _releaseDelay)
        {
            mRunningTime += Time.deltaTime;
            yield return null; 
        }
       
        //after stopDelay, ball will start to fall down
        Ballfall = true;
    }

    public void OnBallAddVelocity()
    {
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        _ball.GetComponent<Rigidbody>().isKinematic = true;
        speed = 2.0f;
        rotSpeed = 2f;
        // Resetting the timer makes the release delay count from zero on each spin.
        mRunningTime = 0f;
        hasBallStop = false;
        bMoveTowards = false;
        ballRotate = false;
        _ball.parent = transform;
        _ball.localScale = new Vector3(16f, 16f, 16f);
        // With _angularVelocity -3, the torque is -Vector3.up times -3.6, that is 3.6 about +Y.
        GetComponent<Rigidbody>().AddRelativeTorque(-Vector3.up * _angularVelocity* 1.2f, ForceMode.Acceleration);
        this.enabled = true;

        if (firstRotation)
            _releaseDelay = 4f;
        else
            _releaseDelay = 4f;

        firstRotation = false;
        StartCoroutine(StartRotating());
    }
}
