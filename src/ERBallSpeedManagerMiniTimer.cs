using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.Events;

// *****************************************
// Class responsible for triggering ball movemnet in the wheel
// *****************************************
public class ERBallSpeedManagerMiniTimer : MonoBehaviour
{
    public float _angularVelocity = -3f;
    public float _releaseDelay = 1f;

    [HideInInspector]
    public float rotSpeed = 2f;
    public float RotationSpeedWhileSlow;
    public float mRunningTime = 0;

    //////////
    public int numberToStop;
    public Transform _ball, _basePos;
    public Transform[] allPos;
    public Transform innerWheel;

    public bool hasBallStop;
    public bool bMoveTowards = false;
    private bool m_bFirstRotation = true;
    public bool bIsSpAmRoulette = false;

    public float speed;
    Dictionary<string, Transform> allNumbers;
    private ERCloseCamMiniTimer closeCam;

    public float BallDistance;
    public bool Ballfall = false;
    public Transform middle;
    public bool ballRotate = false;

    void Awake()
    {
        allPos = new Transform[innerWheel.childCount];
        allNumbers = new Dictionary<string, Transform>();
        for (int i = 0; i < allPos.Length; i++)
        {
            allPos[i] = innerWheel.GetChild(i);
            allNumbers.Add(allPos[i].gameObject.name, allPos[i]);
        }

        /*
        * Checking if this is the close-camera roulette variant and getting
        * reference of ERCloseCamMiniTimer script which will respond for front camera movement
        */
        if (bIsSpAmRoulette == true)
        {
            closeCam = GameObject.Find("GameLogic").GetComponent<ERCloseCamMiniTimer>();
        }
    }

    void Start()
    {

    }

    void FixedUpdate()
    {
        if (Ballfall)
        {
            BallDistance = Vector3.Distance(_basePos.position, _ball.position);

            if (BallDistance <= 0.4f && _ball.parent != null)
            {
                _ball.GetComponent<Rigidbody>().isKinematic = false;
                bMoveTowards = true;
            }
        }
        if (!_ball.GetComponent<Rigidbody>().isKinematic && !ballRotate)
            _ball.RotateAround(middle.position, -Vector3.up, rotSpeed * 1f);
    }


    //Helper function to set the bal to stop at numberToStop defined
    public void SetPosition(int _numberToStop)
    {
        numberToStop = _numberToStop;

        _basePos = allNumbers[numberToStop.ToString()];

        if (bIsSpAmRoulette == true)
        {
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

    /// <summary>
    /// Spins the wheel and releases the ball after the release delay
    /// </summary>
    public void OnBallAddVelocity()
    {
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        _ball.GetComponent<Rigidbody>().isKinematic = true;
        speed = 2;
        rotSpeed = RotationSpeedWhileSlow;
        mRunningTime = 0;
        hasBallStop = false;
        bMoveTowards = false;
        _ball.parent = transform;
        _ball.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        GetComponent<Rigidbody>().AddRelativeTorque(-Vector3.up * _angularVelocity, ForceMode.Impulse);
        this.enabled = true;
        ballRotate = false;

        m_bFirstRotation = false;
        StartCoroutine(StartRotating());
    }
}
