/*
 * Drives the ball's spin and its drop into the chosen pocket. Awake indexes the wheel's child
 * pockets by name, and SetPosition picks the target pocket and aims the close camera at it.
 * OnBallAddVelocity spins this body with the ball riding along as a kinematic child, and a
 * coroutine sets Ballfall once mRunningTime passes the release delay. After that, when the ball
 * passes within 0.3 units of the target pocket, it becomes non-kinematic and FixedUpdate orbits it
 * around middle until ballRotate is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Roulette12BallSpeedManager : MonoBehaviour
{
    /// <summary>
    /// Will control total speed of the wheel as well as stop
    /// at the selected number
    /// </summary>

    public float mRunningTime; //For how long will ball spin

    public int numberToStop;

    public Transform _ball;

    public Transform _basePos;

    public Transform[] allPos;

    public Transform innerWheel;

    public bool hasBallStop;

    public bool bMoveTowards = false;

    public bool bIsSpRoulette12;

    public float speed;

    /// <summary>
    /// Maps pocket name to transform; duplicate child names would make Add throw in Awake.
    /// </summary>
    System.Collections.Generic.Dictionary<string, Transform> allNumbers;
    /// <summary>
    /// Scaled by 1.2 and applied as a relative torque about -up in OnBallAddVelocity.
    /// </summary>
    public float _angularVelocity = -3;
    public float _releaseDelay = 1;
    public float rotSpeed = 2f;
    bool firstRotation = true;
    public float BallDistance;
    public bool Ballfall=false;
    public Transform middle;
    public bool ballRotate=false;
    Roulette12CloseCam closeCam;

    void Awake ()
    {
        //We will store each number position so to fetch it by name in O(1)

        allPos = new Transform[innerWheel.childCount];

        allNumbers = new System.Collections.Generic.Dictionary<string, Transform>();

        for(int i = 0; i < allPos.Length; i++)
        {
            allPos[i] = innerWheel.GetChild(i);

            allNumbers.Add(allPos[i].gameObject.name, allPos[i]);
        }

        // Needs an object named GameLogic that carries Roulette12CloseCam.
        closeCam = GameObject.Find("GameLogic").GetComponent<Roulette12CloseCam>();
    }

    void Start ()
    {
        speed = 0.01f;

        // Integer Random.Range with equal bounds gives 4, and OnBallAddVelocity overwrites this
        // anyway.
        _releaseDelay = Random.Range(4, 4);
    }

    void FixedUpdate()
    {
        BallDistance = Vector3.Distance(_basePos.position, _ball.position);
        // For example, with Ballfall set, the ball 0.25 units from the target pocket hands over to
        // physics, while at 0.35 units nothing changes.
        if (BallDistance <= 0.3f)
        {
            if (Ballfall && _ball.parent != null)
            {
                _ball.GetComponent<Rigidbody>().isKinematic = false;
                bMoveTowards = true;
            }

        }
        if (!_ball.GetComponent<Rigidbody>().isKinematic)
        {
            if (!ballRotate)
            {
                // At the default rotSpeed of 2, this orbits 1 degree per physics step; the pocket
                // collision sets rotSpeed to 0.
                _ball.RotateAround(middle.position, -Vector3.up, rotSpeed * 0.5f);
            }
        }
    }

    /// <summary>
    /// Will set the ball to stop at given number.
    /// </summary>
    /// <param name="_numberToStop"></param>
    public void SetPosition(int _numberToStop)
    {
        numberToStop = _numberToStop;

        // The dictionary indexer throws KeyNotFoundException if no pocket carries this number as
        // its name.
        _basePos = allNumbers[numberToStop.ToString()];

        closeCam.targetPos = _basePos;

        _ball.GetComponent<Rigidbody>().freezeRotation = false;
    }

    /// <summary>
    /// For example, with _releaseDelay 3, Ballfall is set on the first frame after mRunningTime
    /// goes past 3 seconds.
    /// </summary>
    IEnumerator StartRotating()
    {
        while(mRunningTime <= _releaseDelay)
        {
            mRunningTime += Time.deltaTime;

            yield return null;
        }
        Ballfall = true;
    }

    public void OnBallAddVelocity ()
    {

        // The wheel body becomes physics-driven so the torque below spins it, and the ball is made
        // kinematic so it rides along as a child.
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
        _ball.GetComponent<Rigidbody>().isKinematic = true;
        speed = 2;
        rotSpeed = 2;
        // The timer has to be reset here because StartRotating compares it with the release delay.
        mRunningTime = 0;


        hasBallStop = false;

        bMoveTowards = false;
        ballRotate = false;


        _ball.parent = transform;
        _ball.localScale = new Vector3(18f, 18f, 18f);

        GetComponent<Rigidbody>().AddRelativeTorque(-Vector3.up * _angularVelocity * 1.2f, ForceMode.Acceleration);
        
        enabled = true;

        

        // The first spin releases the ball after 3 seconds; later spins release it after 4.
        if (firstRotation)
        {
            _releaseDelay = 3;
        }
        else
        {
            _releaseDelay = 4;
        }

        firstRotation = false;

        StartCoroutine(StartRotating());
    }
}
