/*
 * Catches the ball in the pocket named after the target number. When the ball tagged "Player"
 * enters or stays in this trigger and the ball manager's numberToStop, as a string, equals this
 * object's name, the ball is parented here and snapped to this position. The manager's fall flag
 * is cleared and its rotation speed is zeroed.
 */
using UnityEngine;

// This class is used to check which number the ball has landed from the roulette board.
public class SpAmBallCollisionForceTimer : MonoBehaviour {


	public float 				forceToApply;
	private SpAmBallSpeedManagerTimer 		ballManager;
	public float		m_fTimer;
	private	GameObject	ball;
	void Awake()
	{
		ballManager 			= GameObject.FindGameObjectWithTag("Player").transform.parent.GetComponent<SpAmBallSpeedManagerTimer>();
		ball					= GameObject.FindWithTag("Player");
	}
	void OnTriggerStay(Collider other)
	{
		// Pockets whose name differs from the target number leave the ball untouched as it passes.
		if (other.tag=="Player" && ballManager.numberToStop.ToString() == transform.name)
		{
			ballManager.Ballfall  			= false;
			ballManager.ballRotate 			= true;
			other.transform.parent			= transform;
			ball.transform.position  		= transform.position;
			ballManager.Ballfall  			= false;
			ballManager.rotSpeed 			= 0;
		}
	}
	
	void OnTriggerEnter(Collider col) 
	{
		if (col.tag=="Player" && ballManager.numberToStop.ToString() == transform.name)
		{
			ballManager.ballRotate 			= true;
			col.transform.parent			= transform;
			ballManager.Ballfall  			= false;
			ball.transform.position  		=  transform.position;
			ballManager.rotSpeed			= 0;
		}
	}
}
