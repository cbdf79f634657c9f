/*
 * Acts as the trigger on one wheel pocket and catches the ball when it reaches the pocket the
 * speed manager chose as numberToStop.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NERBallCollisionForceMiniTimer : MonoBehaviour {
	public float forceToApply;
	private NERBallSpeedManagerMiniTimer ballManager;
    public float m_fTimer=0;
    GameObject ball;

    void Awake ()
	{
        ballManager = GameObject.FindGameObjectWithTag ("Player").transform.parent.GetComponent<NERBallSpeedManagerMiniTimer> ();
		ball=GameObject.FindWithTag("Player");
	}
	
	void OnTriggerStay(Collider other)
	{
        // The match is made against the object name as text, so pocket 17 must be named exactly
        // "17"; while the ball stays inside, every physics step re-parents it, snaps it to the
        // pocket and holds rotSpeed at 0.
        if (other.tag == "Player" && ballManager.numberToStop.ToString () == transform.name) {
		
			ballManager.Ballfall = false;
			ballManager.ballRotate=true;
			other.transform.parent = transform;
			ball.transform.position=transform.position;
			ballManager.Ballfall = false;
			ballManager.rotSpeed = 0;

		}

	}

	void OnTriggerEnter(Collider col)
	{ 
        if (col.tag == "Player" && ballManager.numberToStop.ToString () == transform.name)
		{

			// Setting ballRotate stops the speed manager's RotateAround in FixedUpdate, and
			// freezing rotation stops the parented ball from rolling.
			ballManager.ballRotate=true;
			col.transform.parent = transform;
	
			ballManager.Ballfall = false;
			ball.transform.position = transform.position;
			ballManager.rotSpeed = 0;
			ball.GetComponent<Rigidbody>().freezeRotation=true;

		}
	}
}
