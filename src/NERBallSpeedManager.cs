/*
 * Drives the roulette ball. OnBallAddVelocity parents the kinematic ball to this body, spins the
 * body with torque and starts a timer; after _releaseDelay seconds Ballfall is set. Once the ball
 * is near the target pocket, its rigidbody is released and it orbits the middle until
 * NERBallCollisionForce stops it in the pocket. FixedUpdate measures distance to whichever pocket
 * SetPosition last chose.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class NERBallSpeedManager : MonoBehaviour {

    public float _angularVelocity = -3.0f;
    public float _releaseDelay = 1.0f;

   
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
    Dictionary<string, Transform> allNumbers;

    NERCloseCam closeCam;

    public bool Ballfall;
    public Transform middle;
    public bool ballRotate;
    public bool bMoveTowards;
    bool firstRotation = true;
    public bool bIsSpAmRoulette;

    public float speed;

    // Use this for initialization
    void Awake() {
        // Every child of innerWheel is a pocket keyed by its GameObject name, and duplicate names
        // make Dictionary.Add throw here.
        allPos = new Transform[innerWheel.childCount];
        allNumbers = new Dictionary<string, Transform>();
        for (int i = 0; i < allPos.Length; i++)
        {
            allPos[i] = innerWheel.GetChild(i);
            allNumbers.Add(allPos[i].gameObject.name, allPos[i]);
        }
        if (bIsSpAmRoulette)
        {
            closeCam = GameObject.Find("GameLogic").GetComponent<NERCloseCam>();
        }
    }
    void Start () {
    }

    public void SetPosition(int _numberToStop)
    {
        numberToStop = _numberToStop;
        // The number must match a pocket name exactly; for example, 17 looks up "17", and an
        // unknown number throws KeyNotFoundException.
        _basePos = allNumbers[numberToStop.ToString()];
        if (bIsSpAmRoulette)
        {
            closeCam.targetPos = _basePos;
        }
        _ball.GetComponent<Rigidbody>().freezeRotation = false;

    }
    // logic : ball slows down while rotating
    void FixedUpdate()
    {
        if (Ballfall)
        {
            // Within 0.4 units of the target pocket, and while still parented, the ball stops
            // being kinematic so that physics and the pocket trigger can take over.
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
                // Runs only after the release above has made the ball non-kinematic. The ball
                // orbits middle by rotSpeed degrees per fixed step until the pocket trigger sets
                // ballRotate or sets rotSpeed to 0.
                _ball.RotateAround(middle.position, -Vector3.up, rotSpeed * 1);
            }
        }
    }

    IEnumerator StartRotating()
    {
        // OnBallAddVelocity resets mRunningTime to 0, so each spin waits the full delay. With
        // _releaseDelay at 1.0, Ballfall turns true on the first frame after more than 1 s has
        // accumulated.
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
        // The ball is made kinematic and parented here so it rides with this spinning body instead
        // of being moved by physics.
        _ball.GetComponent<Rigidbody>().isKinematic = true;
        speed = 2;
        rotSpeed = RotationSpeedWhileSlow;
        mRunningTime = 0;
        hasBallStop = false;
        bMoveTowards = false;
        
        ballRotate = false;
        _ball.parent = transform;
        _ball.localScale = new Vector3(0.4f,0.4f,0.4f);
        GetComponent<Rigidbody>().AddRelativeTorque(-Vector3.up * _angularVelocity, ForceMode.Acceleration);
        this.enabled = true;
        ballRotate = false;
        firstRotation = false;
        StartCoroutine(StartRotating());
    }
    
}
