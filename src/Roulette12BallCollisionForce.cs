/*
 * Sits on each numbered pocket and captures the ball in the pocket whose name matches the speed
 * manager's chosen number. Capture parents the ball to the pocket, snaps it to the pocket
 * position, sets ballRotate, zeroes rotSpeed to stop the orbit, and clears Ballfall. On enter it
 * also stops the game controller's audio.
 */
using UnityEngine;

public class Roulette12BallCollisionForce : MonoBehaviour
{
    /// <summary>
    /// Will stop at each number
    /// </summary>

    public float forceToApply;

    Roulette12BallSpeedManager ballManager;

    public float m_fTimer;

    GameObject ball;

    void Awake()
    {
        // Expects a Player-tagged ball whose parent carries Roulette12BallSpeedManager.
        GameObject b = GameObject.FindGameObjectWithTag("Player");

        ballManager = b.transform.parent.GetComponent<Roulette12BallSpeedManager>();

        ball = GameObject.FindWithTag("Player");

        gameLogic = GameObject.FindGameObjectWithTag("GameController");
    }
    bool m_bOnlyOnce = false;
    GameObject gameLogic;
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player" )
        {
            // The match is by string, so numberToStop 17 only matches a pocket named exactly "17".
            if(ballManager.numberToStop.ToString() == transform.name)
            {
                ballManager.Ballfall = false;
                ballManager.ballRotate = true;
                // Parenting makes the ball follow the pocket as the wheel turns.
                other.transform.parent = transform;
                ball.transform.position = transform.position;

                ballManager.Ballfall = false;

                ballManager.rotSpeed = 0f;
            }    
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        // Stay repeats the same capture every physics step while the ball overlaps the pocket, so
        // the ball remains pinned even after entering.
        if (col.tag == "Player" && ballManager.numberToStop.ToString() == transform.name)
        {
            ballManager.ballRotate = true;
            col.transform.parent = transform;
            ballManager.Ballfall = false;
            ball.transform.position = transform.position;

            ballManager.rotSpeed = 0f;

            gameLogic.transform.GetComponent<AudioSource>().Stop();
            gameLogic.transform.GetComponent<AudioSource>().loop = false;
        }
        
    }
}
