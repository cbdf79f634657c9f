/*
 * Sits on a wheel pocket and catches the Player-tagged ball only in the pocket whose name matches
 * ERBallSpeedManagerTimer.numberToStop. On entry and while the ball stays, the ball is reparented
 * to the pocket and snapped to its position. The manager's ballRotate, Ballfall and rotSpeed are
 * also set so its orbit in FixedUpdate stops. Entering also freezes the ball's rigidbody rotation.
 */
using UnityEngine;

public class ERBallCollisionForceTimer : MonoBehaviour {



    public float forceToApply;
    private ERBallSpeedManagerTimer ballManager;
    public float m_fTimer = 0;
    GameObject ball;

    void Awake()
    {
        // At Awake the Player object must already be a child of the object carrying
        // ERBallSpeedManagerTimer.
        ballManager = GameObject.FindGameObjectWithTag("Player").transform.parent.GetComponent<ERBallSpeedManagerTimer>();
        ball = GameObject.FindWithTag("Player");
    }
    void OnTriggerStay(Collider other)
    {

        // Repeating the snap every physics step keeps the ball pinned to the pocket while the
        // wheel carries it.
        if (other.tag == "Player" && ballManager.numberToStop.ToString() == transform.name)
        {
            ballManager.Ballfall = false;
            ballManager.ballRotate = true;
            other.transform.parent = this.transform;
            ball.transform.position = this.transform.position;
            ballManager.Ballfall = false;
             ballManager.rotSpeed = 0.0f;
        }
    }

    void OnTriggerEnter(Collider col)
    {
       
        if (col.tag == "Player" && ballManager.numberToStop.ToString() == transform.name)
        {
            ballManager.ballRotate = true;
            col.transform.parent = this.transform;
            ballManager.Ballfall = false;
            ball.transform.position = this.transform.position;
            ballManager.rotSpeed = 0.0f;
            ball.GetComponent<Rigidbody>().freezeRotation = true;
        }
    }
}
