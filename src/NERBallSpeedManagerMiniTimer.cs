using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// NER ball speed manager mini timer.
/// </summary>
public class NERBallSpeedManagerMiniTimer : MonoBehaviour
{

    /// <summary>
    /// The release delay.
    /// </summary>
    public float _releaseDelay = 1f;

    /// <summary>
    /// The rotation speed while slow.
    /// </summary>
    public float RotationSpeedWhileSlow;

    /// <summary>
    /// The running time.
    /// </summary>
    public float  mRunningTime;

    /// <summary>
    /// The number to stop.
    /// </summary>
    public  int numberToStop;

    /// <summary>
    /// The ball.
    /// </summary>
    public Transform _ball;

    /// <summary>
    /// The angular velocity.
    /// </summary>
    public float _angularVelocity = -3;

    /// <summary>
    /// The base position.
    /// </summary>
    public Transform _basePos;

    public Transform[] allPos;
    public Transform innerWheel;

    /// <summary>
    /// The has ball stop.
    /// </summary>
    public bool hasBallStop;

    /// <summary>
    /// The b move towards.
    /// </summary>
    public bool bMoveTowards;

    /// <summary>
    /// The rot speed.
    /// </summary>
    [HideInInspector]
    public float rotSpeed = 2f;

    /// <summary>
    /// The b is sp am roulette.
    /// </summary>
    public bool bIsSpAmRoulette;

    /// <summary>
    /// The speed.
    /// </summary>
    public float speed;

    /// <summary>
    /// The m b first rotation.
    /// </summary>
    private bool m_bFirstRotation = true;

    /// <summary>
    /// The all numbers.
    /// </summary>
    private Dictionary<string, Transform> allNumbers;

    /// <summary>
    /// The close cam.
    /// </summary>
    private NERCloseCamMiniTimer closeCam;


    /// <summary>
    /// The ball distance.
    /// </summary>
    public float BallDistance;

    /// <summary>
    /// The ballfall.
    /// </summary>
    public bool Ballfall=false;

    public Transform middle;

    public bool ballRotate=false;

    void Awake()
    {
        // Pockets are the children of innerWheel, looked up by object name; a duplicate name
        // throws.
        allPos = new Transform[innerWheel.childCount];
        allNumbers = new Dictionary<string, Transform>();

        for (int i = 0; i < allPos.Length; i++)
        {
            allPos[i] = innerWheel.GetChild(i);
            allNumbers.Add(allPos[i].gameObject.name, allPos[i]);
        }


        if (bIsSpAmRoulette)
        {
            // Only the SpAm variant uses the close camera, which needs an object named GameLogic.
            closeCam = GameObject.Find("GameLogic").GetComponent<NERCloseCamMiniTimer>();
        }
    }


    void Start()
    {
        

    }

    void FixedUpdate()
    {

        if (Ballfall) {

			BallDistance=Vector3.Distance(_basePos.position,_ball.position);
			// Within 0.4 units of the target pocket while still parented, the ball gets physics so
			// it can drop into place.
			if(BallDistance<=.4f && _ball.parent!=null)
			{
				_ball.GetComponent<Rigidbody>().isKinematic=false;
				bMoveTowards=true;

			}
		}

		// The ball orbits the centre while kinematic is off and it has not been caught; the step
		// is per physics tick, not scaled by time.
		if (!_ball.GetComponent<Rigidbody> ().isKinematic && !ballRotate) 
		{			
			_ball.RotateAround (middle.position, -Vector3.up, rotSpeed * 1f);
		}
    }

    public void SetPosition(int _numberToStop)
    {
        numberToStop = _numberToStop;
        // The number must match a pocket's name, otherwise the lookup throws.
        _basePos = allNumbers[numberToStop.ToString()];
        
        if (bIsSpAmRoulette)
        {
            closeCam.targetPos = _basePos;
        }

        _ball.GetComponent<Rigidbody>().freezeRotation = false;
    }

    /// <summary>
    /// After _releaseDelay seconds, Ballfall lets FixedUpdate watch the distance to the pocket.
    /// </summary>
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
    /// Ons the ball add velocity.
    /// </summary>
    public void OnBallAddVelocity()
    {
        GetComponent<Rigidbody>().isKinematic = false;
        // The wheel gets physics and the ball is held kinematic, parented to the wheel, until
        // release.
        _ball.GetComponent<Rigidbody>().isKinematic = true;
        speed = 2f;
        rotSpeed = RotationSpeedWhileSlow;
        mRunningTime = 0f;
        hasBallStop = false;
        bMoveTowards = false;
        _ball.parent = transform;
        _ball.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        // With the default _angularVelocity of -3, the torque is +3 about the local up axis.
        GetComponent<Rigidbody>().AddRelativeTorque(-Vector3.up * _angularVelocity, ForceMode.Acceleration);
        enabled = true;
        ballRotate = false;
        m_bFirstRotation = false;
        StartCoroutine(StartRotating());

    }
}
