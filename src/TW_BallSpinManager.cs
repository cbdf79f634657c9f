/*
 * Moves the ball through a spin. BallSpinAction resets the ball and starts the base wheel and both
 * reels. FixedUpdate then circles the ball around centerOfBallGo while slowing it down.
 * SetPosition sets the result pocket and lets the ball drop, and GetResults passes the reel values
 * to TW_ShowResults. TW_CollisionForce sets isBallMovementStoped to false when the ball settles in
 * the target pocket.
 */
using UnityEngine;

public class TW_BallSpinManager : MonoBehaviour
{

    public static TW_BallSpinManager Instance;
    public float ballSpeed;

    public int numberToStop;
    /// <summary>
    /// True means the ball is still circling; FixedUpdate and GetResults both depend on it having
    /// this meaning.
    /// </summary>
    public bool isBallMovementStoped = false;

    [Header("Ball info")]
    [SerializeField] public Transform centerOfBallGo;
    public Rigidbody ballRB;

    [SerializeField] private Transform _ball;
    Vector3 ballPosition;

    [Header("Highlight wheel number")]
    public GameObject[] childshowHilightWheel;

    [Header("Access Scripts")]
    [SerializeField] private TW_GameLogic gameLogic;
    [SerializeField] private TW_BaseRotation TwBWRotation;
    [SerializeField] private TW_ShowResults TwResults;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        CommonDeactiveHilightUI();
        ballPosition = _ball.transform.position;
    }

    void FixedUpdate()
    {
        if (isBallMovementStoped)
        {
            _ball.RotateAround(centerOfBallGo.position, -Vector3.up, ballSpeed);        //ball Rotation Logic

            if (ballSpeed > 0.6f)
            {
                // Speed is in degrees per physics step and falls by twice the step time until it
                // reaches 0.6; starting from TwBallSpeed 8, that takes about 3.7 seconds of
                // simulated time. The pocket trigger only catches the ball once speed is below
                // 1.1.
                ballSpeed -= Time.deltaTime * 2;                                            //Ball Speed control
            }
        }
    }

    public void BallSpinAction()                                                        // Wheel & Ball Start Logic after Server call
    {
        Constraints.PlayAudio(Constraints.SpinAudioClip);
        StartCoroutine(Constraints.StopAudio(Constraints.TW_waittoStopSpinAudio));
        isBallMovementStoped = true;
        ballSpeed =  Constraints.TwBallSpeed;
        // The ball can still be a child of last round's pocket, so it is re-parented here and its
        // scale, position, rotation and physics are reset.
        _ball.parent = this.transform;
        _ball.localScale = new Vector3(1, 1, 1);
        _ball.position = ballPosition;
        _ball.rotation = Quaternion.identity;
        ballRB.useGravity = false;
        ballRB.velocity = Vector3.zero;
        ballRB.angularVelocity = Vector3.zero;
        ballRB.freezeRotation = false;
        TwBWRotation.StartRotating();
        TW_WheelRotation.Instance.StartRotating();
        TW_WheelRotation.Instance.wheelSpeed = Constraints.TwWheel_3_RotationSpeed;
        TW_WheelRotationReel2.Instance.StartRotating();
        TW_WheelRotationReel2.Instance.wheelSpeed = Constraints.TwWheel_2_RotationSpeed;
        TwResults.AddPreviousResultToText();
        TwResults.showResultsUI.prevMsgCount++;
        CommonDeactiveHilightUI();
    }
    public void CommonDeactiveHilightUI()                                               // Make hilight UI false
    {
        for (int i = 0; i < childshowHilightWheel.Length; i++)
        {
            if (childshowHilightWheel[i].activeSelf)
            {
                childshowHilightWheel[i].SetActive(false);
            }
        }
    }

    public void SetPosition(int _numberToStop)                                          // Disable the colliders accept the called one.
    {
        // Only the base wheel gets the argument; each reel's own numberToStop must already be set
        // before this runs.
        numberToStop = _numberToStop;
        // Gravity lets the ball drop into the one pocket whose collider stays enabled.
        ballRB.useGravity = true;
        TW_BaseRotation.Instance.RemoveColliders(numberToStop);
        TW_WheelRotation.Instance.RemoveColliders(TW_WheelRotation.Instance.numberToStop);
        TW_WheelRotationReel2.Instance.RemoveColliders(TW_WheelRotationReel2.Instance.numberToStop);
        Debug.Log(numberToStop.ToString() +"\t"+ TW_WheelRotationReel2.Instance.numberToStop.ToString() +"\t"+ TW_WheelRotation.Instance.numberToStop.ToString());
    }
    /// <summary>
    /// Does nothing while the ball is still circling. The first value reported is always
    /// numberToStop. Only a call that carries a reel3 value lets the game logic check whether the
    /// round is over.
    /// </summary>
    public void GetResults(int reel1 = -1, int reel2 = -1, int reel3 = -1)              // Called from Collison Force
    {
        if (!isBallMovementStoped)
        {
            TwResults.GetResultToShowOnText(numberToStop, reel2, reel3);

            if(reel3 > -1)
            {
                gameLogic.CheckIfWheelHasStop();
            }
        }
    }
}
