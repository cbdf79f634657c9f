/*
 * Makes each wheel pocket's trigger catch the ball. When the ball, tagged "Player", enters or
 * stays in the pocket whose name matches the manager's numberToStop, it is parented to the pocket
 * and snapped to its position. The manager's falling and orbit are then stopped.
 */
using UnityEngine;


public class SpAmBallCollisionForceMiniTimer : MonoBehaviour
{

    //The amount of force to apply to the ball
    public float forceToApply;

    private SpAmBallSpeedManagerMiniTimer ballManager;
    public float m_fTimer = 0;

    private GameObject ball;

    void Awake()
    {
        // The manager is read from the ball's parent at Awake, so the ball must already be a child
        // of the object holding SpAmBallSpeedManagerMiniTimer.
        ballManager = GameObject.FindGameObjectWithTag("Player").transform.parent.GetComponent<SpAmBallSpeedManagerMiniTimer>();
        ball = GameObject.FindWithTag("Player");
    }
    void OnTriggerStay(Collider other)
    {


        // Matching is by text: numberToStop 7 only catches the ball in a pocket named "7".
        // Repeating the snap in OnTriggerStay holds the ball in place on every physics step it
        // overlaps.
        if (other.tag == "Player" && ballManager.numberToStop.ToString() == transform.name)
        {
            ballManager.Ballfall = false;
            ballManager.ballRotate = true;
            // Parenting to the pocket makes the ball turn with the wheel from then on.
            other.transform.parent = transform;
            ball.transform.position = transform.position;
            ballManager.Ballfall = false;
            ballManager.rotSpeed = 0;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && ballManager.numberToStop.ToString() == transform.name)
        {
            ballManager.ballRotate = true;
            col.transform.parent = transform;
            ballManager.Ballfall = false;
            ball.transform.position = transform.position;
            ballManager.rotSpeed = 0;
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
        {
            m_fTimer = 0;
        }
    }


}
