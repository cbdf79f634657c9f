/*
 * Sits on each wheel pocket and catches the ball, the object tagged Player, but only in the pocket
 * whose name matches ballManager.numberToStop. On entry it parents the ball to the pocket, snaps
 * it there, stops falling and orbit speed, and then starts the result chain. OnTriggerStay repeats
 * the snap on every physics step so the ball stays put. m_bResult is static and shared by all
 * pockets, and disabling any pocket clears it.
 */
using UnityEngine;

public class SpAm18BallCollisionForce : MonoBehaviour {

	public float forceToApply;
	SpAm18BallSpeedManager ballManager;
	public float m_fTimer;
	GameObject ball;
	public static bool m_bResult=false;

	GameObject gamelogic;

	SpAm18BaseRotation baseRotate;

	void Awake()
	{
		ballManager = GameObject.FindGameObjectWithTag ("Player").transform.parent.GetComponent<SpAm18BallSpeedManager>();
		ball = GameObject.FindWithTag ("Player");
		gamelogic = GameObject.FindGameObjectWithTag ("GameController");
		baseRotate = (SpAm18BaseRotation)GameObject.FindObjectOfType (typeof(SpAm18BaseRotation));
	}

	void OnDisable()
	{
		m_bResult = false;
	}
		
	void OnTriggerStay(Collider other) {
		// Pocket names must be plain integer strings, for example "17", to match
		// numberToStop.ToString().
		if (other.tag == "Player" && ballManager.numberToStop.ToString() == transform.name) 
		{
			ballManager.Ballfall = false;
			ballManager.ballRotate = true;
			// Reparenting makes the ball move with the pocket, and setting ballRotate stops the
			// orbit in SpAm18BallSpeedManager.FixedUpdate.
			other.transform.parent = transform;
			ball.transform.position = transform.position;
			ballManager.rotSpeed = 0;
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.tag == "Player" && ballManager.numberToStop.ToString() == transform.name) 
		{
			ballManager.ballRotate = true;
			col.transform.parent = transform;
			ballManager.Ballfall = false;
			ball.transform.position = transform.position;
			ballManager.rotSpeed = 0;

			// In order: flag the result, turn the camera to the target, let game logic check the
			// stop, then show the result sprite.
			m_bResult = true;
			gamelogic.GetComponent<SpAm18CloseCam> ().SetCamPosition ();
			Debug.Log ("Inside BallCollisionForce");
			gamelogic.GetComponent<SpAm18GameLogic> ().CheckIfWheelHasStop ();
			baseRotate.ShowResultAnimSprite ();
		} 
	}
}
