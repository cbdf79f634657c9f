/*
 * Sits on a wheel pocket and captures the ball, which is tagged Player. Capture happens only when
 * this pocket's name matches the speed manager's numberToStop; the ball is then parented to the
 * pocket, snapped to its position and its orbit stopped.
 */
using UnityEngine;

public class CRBallCollisionForce : MonoBehaviour
{
	public float forceToApply;

	public float m_fTimer;

	private CRBallSpeedManager ballManager;

	private GameObject ball;

	private void Awake()
	{
		// The ball must already be a child of the object holding CRBallSpeedManager when Awake
		// runs.
		ballManager = GameObject.FindGameObjectWithTag("Player").transform.parent.GetComponent<CRBallSpeedManager>();
		ball = GameObject.FindWithTag("Player");
	}

	private void OnTriggerStay(Collider other)
	{
		// This check runs on every physics step while the ball overlaps the pocket, so a ball that
		// is already inside when the target number is set still gets captured.
		if (other.tag == "Player" && ballManager.numberToStop.ToString() == base.transform.name)
		{
			ballManager.Ballfall = false;
			ballManager.ballRotate = true;
			other.transform.parent = base.transform;
			ball.transform.position = base.transform.position;
			ballManager.Ballfall = false;
			ballManager.rotSpeed = 0f;
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player" && ballManager.numberToStop.ToString() == base.transform.name)
		{
			ballManager.ballRotate = true;
			col.transform.parent = base.transform;
			ballManager.Ballfall = false;
			ball.transform.position = base.transform.position;
			ballManager.rotSpeed = 0f;
			ball.GetComponent<Rigidbody>().freezeRotation = true;
		}
	}
}
