/*
 * Sits on a wheel pocket. When the ball, tagged "Player", enters or stays in the trigger of the
 * pocket whose name matches the speed manager's numberToStop, it reparents the ball to the pocket,
 * snaps it to the pocket's position and stops its orbiting. On leaving that pocket, orbiting
 * resumes at rotSpeed 2. Pockets with any other name ignore the ball.
 */
using UnityEngine;

public class Roulette12TimerBallCollisionForce : MonoBehaviour {

	public float 							forceToApply;
	public float m_fTimer = 0f;
	private Roulette12TimerBallSpeedManager ballManager; //ballSpeedManager script

	private GameObject ball;

	private bool m_bOnlyOnce;

	private void Awake () {
		//get ballSpeedManager script
		ballManager = GameObject.FindGameObjectWithTag ("Player").transform.parent.GetComponent<Roulette12TimerBallSpeedManager> () as Roulette12TimerBallSpeedManager;
		ball = GameObject.FindWithTag ("Player");
	}

	/// <summary>
	/// Repeats the enter logic every physics step so the ball stays pinned while it overlaps the
	/// winning pocket.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if (other.tag == "Player" && ballManager.numberToStop.ToString () == this.transform.name) {
			ballManager.Ballfall = false;
			ballManager.ballRotate = true;
			other.transform.parent = this.transform;
			ball.transform.position = transform.position;
			ballManager.Ballfall = false;
			ballManager.rotSpeed = 0;
		}
	}
	void OnTriggerEnter(Collider col) {
		if (col.tag == "Player" && ballManager.numberToStop.ToString () == this.transform.name) {
			
			ballManager.ballRotate = true;
			col.transform.parent = this.transform;
			ballManager.Ballfall = false;
			ball.transform.position = transform.position;
			ballManager.rotSpeed = 0;
		}
	}

	/// <summary>
	/// Only the winning pocket re-enables orbiting; rotSpeed 2 matches the value set at spin start.
	/// </summary>
	void OnTriggerExit (Collider col) {
		if (col.tag == "Player" && ballManager.numberToStop.ToString () == this.transform.name) {
			ballManager.ballRotate = false;
			ballManager.rotSpeed = 2;
		}
	}
}
