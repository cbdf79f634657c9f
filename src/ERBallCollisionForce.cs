/*
 * Acts as a wheel pocket trigger that captures the ball only when this object's name equals the
 * ball manager's numberToStop. On capture it reparents the ball to this pocket, snaps it to the
 * pocket position, sets ballRotate, clears Ballfall and zeroes rotSpeed, so ERBallSpeedManager
 * stops orbiting it.
 */
using UnityEngine;

public class ERBallCollisionForce : MonoBehaviour {
    public float forceToApply;
    public float m_fTimer;

    private ERBallSpeedManager ballManager;
    private GameObject ball;

    private void Awake()
    {
        // Read in Awake while the ball is still a child of the speed manager's object. Later
        // captures reparent the ball to pockets.
        ballManager = GameObject.FindGameObjectWithTag("Player").transform.parent.GetComponent<ERBallSpeedManager>();
        ball = GameObject.FindWithTag("Player");
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            // Pockets whose name does not equal the target number let the ball pass through
            // untouched.
            if (ballManager.numberToStop.ToString() == transform.name)
            {
                ballManager.Ballfall = false;
                ballManager.ballRotate = true;
                other.transform.parent = transform;
                ball.transform.position = transform.position;
                ballManager.Ballfall = false;
                ballManager.rotSpeed = 0.0f;
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            if (ballManager.numberToStop.ToString() == transform.name)
            {
                ballManager.ballRotate = true;
                col.transform.parent = transform;
                ballManager.Ballfall = false;
                ball.transform.position = transform.position;
                ballManager.rotSpeed = 0.0f;
                // Only the entry path freezes rotation; SetPosition in ERBallSpeedManager
                // unfreezes it for the next spin.
                ball.GetComponent<Rigidbody>().freezeRotation = true;
            }
        }
    }
}
