using UnityEngine;

// *****************************************
// Class responsible for changing ball properties to trigger gravity and hit betting numbers
// *****************************************
public class ERBallCollisionForceMiniTimer : MonoBehaviour
{
    public float forceToApply;
    ERBallSpeedManagerMiniTimer ballManager;
    public float m_fTimer;
    GameObject ball;

    private void Awake()
    {
        ballManager = GameObject.FindGameObjectWithTag("Player").transform.parent.GetComponent<ERBallSpeedManagerMiniTimer>();
        ball = GameObject.FindWithTag("Player");
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if (ballManager.numberToStop.ToString() == transform.name)
            {
                ballManager.Ballfall = false;
                ballManager.ballRotate = true;
                other.transform.parent = transform;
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
            {
                if (ballManager.numberToStop.ToString() == transform.name)
                {
                    ballManager.ballRotate = true;
                    col.transform.parent = transform;
                    ballManager.Ballfall = false;
                    ball.transform.position = transform.position;
                    ballManager.rotSpeed = 0;
                    ball.GetComponent<Rigidbody>().freezeRotation = true;
                }
            }
        }
    }
}
