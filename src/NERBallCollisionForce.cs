/*
 * Trigger on a wheel pocket that catches the ball when this pocket's name matches the winning
 * number in NERBallSpeedManager. The ball is parented to the pocket and snapped to its position,
 * and the manager's fall and orbit are stopped.
 */
using UnityEngine;

public class NERBallCollisionForce : MonoBehaviour
{
    public float forceToApply;
    private NERBallSpeedManager ballManager;
    GameObject ball;
    public float m_fTimer;

    // Use this for initialization
    void Awake()
    {
        // Both lookups use the "Player" tag, and the manager must sit on the ball's parent at
        // Awake time.
        ballManager = GameObject.FindGameObjectWithTag("Player").transform.parent.GetComponent<NERBallSpeedManager>();
        ball = GameObject.FindWithTag("Player");

    }

    /// <summary>
    /// Repeats the catch on every physics step while the ball stays inside, so the ball stays
    /// pinned after its first entry.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if (ballManager.numberToStop.ToString() == transform.name)
            {
                ballManager.Ballfall = false;
                ballManager.ballRotate = true;
                other.transform.parent = this.transform;
                ball.transform.position = transform.position;
                ballManager.Ballfall = false;
                ballManager.rotSpeed = 0;
            }
        }
    }

    private void OnTriggerEnter(Collider col)
    {

        if (col.tag == "Player")
        {
            if (ballManager.numberToStop.ToString() == transform.name)
            {
                ballManager.ballRotate = true;
                col.transform.parent = this.transform;
                ballManager.Ballfall = false;
                ball.transform.position = transform.position;
                ballManager.rotSpeed = 0;
                // Only entry freezes the ball's rotation; SetPosition unfreezes it for the next
                // spin.
                ball.GetComponent<Rigidbody>().freezeRotation = true;
            }
        }
    }
}
