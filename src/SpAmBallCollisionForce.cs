/*
 * Sits on a wheel pocket named with its number and catches the ball there. When the Player-tagged
 * ball touches the pocket whose name equals the ball manager's numberToStop, it ends the fall and
 * parents the ball to the pocket. It also snaps the ball to the pocket, stops its orbit and starts
 * the close camera.
 */
using UnityEngine;

public class SpAmBallCollisionForce : MonoBehaviour {
    public float forceToApply;

    SpAmBallSpeedManager ballManager ;
    GameObject ball;
    SpAmCloseCam closeCam;
    void Awake()
    {
        // The ball must be a child of the SpAmBallSpeedManager object when this runs.
        ballManager = GameObject.FindGameObjectWithTag("Player").transform.parent.GetComponent<SpAmBallSpeedManager>();
        ball = GameObject.FindWithTag("Player");
        closeCam = GameObject.FindWithTag("GameController").GetComponent<SpAmCloseCam>();
    }
	void OnTriggerStay(Collider other) 
	{
		if(other.tag == "Player")
		{
            // For example, numberToStop 17 matches only the pocket named "17".
            if(ballManager.numberToStop.ToString() == transform.name)
            {
                ballManager.Ballfall = false;
                ballManager.ballRotate = true;
                other.transform.parent = transform;
                ball.transform.position = transform.position;
                closeCam.SetCamPosition();
                ballManager.rotSpeed = 0f;
            }
        }
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        { //if the collider name is the same as the preditermined stop then stop
            if (ballManager.numberToStop.ToString() == transform.name)
            {
                ballManager.ballRotate = true;
                col.transform.parent = transform;
                ballManager.Ballfall = false;
                ball.transform.position = transform.position;
                ballManager.rotSpeed = 0f;
                closeCam.SetCamPosition();
            }
        }
    }
}
