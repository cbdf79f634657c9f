/*
 * Placed on each wheel pocket, whose object name must match the winning number as text. When the
 * ball (tag Player) enters or stays in the pocket equal to numberToStop, the pocket takes the ball
 * as a child, snaps it to its own position and sets the manager's speed to zero. When the ball
 * leaves, orbiting is allowed again at speed 2.
 */
using UnityEngine;

public class SpAm18MiniTimerBallCollisionForce : MonoBehaviour 
{
	public float forceToApply;
	SpAm18MiniTimerBallSpeedManager ballManager;
	public float m_fTimer;
	GameObject ball;

	void Awake()
	{
		// Expects the Player-tagged ball to have a parent that carries
		// SpAm18MiniTimerBallSpeedManager.
		ballManager = GameObject.FindGameObjectWithTag ("Player").transform.parent.GetComponent<SpAm18MiniTimerBallSpeedManager> ();
		ball = GameObject.FindWithTag ("Player");
	}

	void OnTriggerStay(Collider other)
	{
		if (other.tag == "Player") {
			if (ballManager.numberToStop.ToString () == transform.name) {
				ballManager.Ballfall = false;
				ballManager.ballRotate = true;
				other.transform.parent = transform;
				ball.transform.position = transform.position;
				ballManager.Ballfall = false;
				ballManager.rotSpeed = 0;
			}
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player" ) {
			if (ballManager.numberToStop.ToString () == transform.name) {
				ballManager.ballRotate = true;
				col.transform.parent = transform;
				ballManager.Ballfall = false;
				ball.transform.position = transform.position;
				ballManager.rotSpeed = 0;
			}	
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.tag == "Player")
			if (ballManager.numberToStop.ToString () == transform.name) {
				ballManager.ballRotate = false;
				ballManager.rotSpeed = 2;
			}
	}
}
