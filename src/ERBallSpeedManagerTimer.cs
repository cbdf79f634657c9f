/*
 * Drives the ball around the roulette wheel and lets it settle into a chosen pocket. Awake indexes
 * every child of innerWheel by name, and SetPosition then picks the target pocket from a number.
 * OnBallAddVelocity spins the wheel's rigidbody, attaches the ball and starts a coroutine that
 * sets Ballfall after _releaseDelay seconds. FixedUpdate frees the ball's rigidbody once it comes
 * within 0.4 units of the target pocket and orbits it around middle until a pocket trigger sets
 * ballRotate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ERBallSpeedManagerTimer : MonoBehaviour
{

    public float RotationSpeedWhileSlow;
    public float mRunningTime = 0;
    public int numberToStop;
    public  Transform _ball;
    public  Transform _basePos;
    
    public Transform[] allPos;
    public Transform innerWheel;
    public bool hasBallStop = false;
    public bool bMoveTowards;
    public bool bIsSpAmRoulette;
    public float speed;
    Dictionary<string, Transform> allNumbers;
    ERCloseCamTimer closeCam;
    public float _angularVelocity = -3.0f;
    public float _releaseDelay = 1.0f;              // Seconds you want to wait before ball sinks into wheel's groove
    [HideInInspector]
    public float rotSpeed = 2.0f;
    public  bool Ballfall=false;
    public Transform middle;                       // The point that the Ball will Rotate around:: the center of the wheel

    private bool m_bFirstRotation = true;
    public bool ballRotate = false;

    void Awake()
    {
        allPos = new Transform[innerWheel.childCount];
        allNumbers = new Dictionary<string, Transform>();
        for (int i = 0; i < allPos.Length; i++)
        {
            allPos[i] = innerWheel.GetChild(i);
            // Dictionary.Add throws on a duplicate name, so every pocket child needs a unique
            // name, matching the number strings SetPosition looks up.
            allNumbers.Add(allPos[i].gameObject.name, allPos[i]);
        }
        if (bIsSpAmRoulette)
        {
            closeCam = GameObject.Find("GameLogic").GetComponent<ERCloseCamTimer>();
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    void FixedUpdate()
    {
        if (Ballfall)
        {
            // Checked only after the release delay; making the ball non-kinematic here is what
            // lets the orbit below run.
            if (Vector3.Distance(_basePos.position, _ball.position) <= 0.4f && _ball.parent != null)
            {
                _ball.GetComponent<Rigidbody>().isKinematic = false;
                bMoveTowards = true;
            }
        }

        if (_ball.GetComponent<Rigidbody>().isKinematic == false && ballRotate == false )
        {
                    // RotateAround takes degrees, so the ball moves rotSpeed degrees around middle
                    // every fixed step; for example 2 degrees per step gives 100 degrees per
                    // second at the default 50 Hz physics rate.
                    _ball.RotateAround(middle.position, -Vector3.up, rotSpeed * 1.0f);
        }
    }

    public void SetPosition(int _numberToStop)
    {
        numberToStop = _numberToStop;
        // The number is looked up by its string form, so a number with no child of that name
        // throws KeyNotFoundException.
        _basePos = allNumbers[numberToStop.ToString()];
        if (bIsSpAmRoulette)
        {
            // Update Camera posistion
            closeCam.targetPos = _basePos;
            _ball.GetComponent<Rigidbody>().freezeRotation = false;
        }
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

        GetComponent<Rigidbody>().isKinematic = false;
        // The ball is made kinematic and parented to the wheel, so it rides along until
        // FixedUpdate frees it near the pocket.
        _ball.GetComponent<Rigidbody>().isKinematic = true;
        speed = 2f;
        rotSpeed = RotationSpeedWhileSlow;
        // The reset is needed because otherwise a second spin's StartRotating loop would end at
        // once and set Ballfall immediately.
        mRunningTime = 0;
        hasBallStop = false;
        bMoveTowards = false;
        _ball.parent = transform;
        _ball.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        // With the default _angularVelocity of -3, this is a change of +3 rad/s about the local up
        // axis.
        GetComponent<Rigidbody>().AddRelativeTorque(-Vector3.up * _angularVelocity, ForceMode.VelocityChange);  // Starting the Wheel Rotation
        this.enabled = true;        
        ballRotate = false;
        m_bFirstRotation = false;
        StartCoroutine(StartRotating());
    }
   
}
