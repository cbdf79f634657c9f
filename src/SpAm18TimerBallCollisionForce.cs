/*
 * Sits on each wheel pocket, named by its number. When the object tagged Player enters or stays in
 * the pocket whose name matches the speed manager's numberToStop, the ball is made a child of the
 * pocket, snapped to its position, and the orbit is stopped by setting ballRotate and zeroing
 * rotSpeed. Leaving that pocket turns ballRotate off and restores rotSpeed to 2.
 */
using UnityEngine;

public class SpAm18TimerBallCollisionForce : MonoBehaviour 
{
	public float forceToApply;
	SpAm18TimerBallSpeedManager ballManager;
	public float m_fTimer;
	GameObject ball;
	void Awake()
	{
		// The speed manager is read from the ball's parent at Awake time, so the ball must sit
		// under that manager when the scene loads.
		ballManager = GameObject.FindGameObjectWithTag("Player").transform.parent.GetComponent<SpAm18TimerBallSpeedManager>();
		ball = GameObject.FindWithTag("Player");
	}
	void OnTriggerStay(Collider other) 
	{
		// A string compare: with numberToStop 7, only the pocket named "7" reacts.
		if (other.tag == "Player" && ballManager.numberToStop.ToString() == transform.name)
		{
			ballManager.Ballfall = false;
			ballManager.ballRotate = true;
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
		if (col.tag == "Player" && ballManager.numberToStop.ToString() == transform.name)
		{
			ballManager.ballRotate = false;
			ballManager.rotSpeed = 2f;
		}
	}
}
