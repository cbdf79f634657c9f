/*
 * A pocket trigger on the wheel catches the ball when it enters or stays in this pocket while the
 * pocket's name matches the manager's target number. It then parents the ball to the pocket, snaps
 * the ball onto it and stops the orbit by setting ballRotate and zeroing rotSpeed.
 */
using UnityEngine;

public class NERBallCollisionForceTimer : MonoBehaviour {
	public float forceToApply;
	NERBallSpeedManagerTimer ballManager;
	public float m_fTimer;
	GameObject ball;
	void Awake () {
		ballManager = GameObject.FindGameObjectWithTag("Player").transform.parent.GetComponent<NERBallSpeedManagerTimer>();
		ball = GameObject.FindWithTag("Player");
	}
	void OnTriggerStay(Collider other)
	{
		// The match is by string, so with numberToStop 7 only a pocket named "7" catches the ball.
		if(other.tag == "Player" && ballManager.numberToStop.ToString() == transform.name)
		{
			ballManager.Ballfall = false;
			ballManager.ballRotate = true;
			other.transform.parent = this.transform;
			ball.transform.position = transform.position;
			ballManager.Ballfall = false;
			ballManager.rotSpeed = 0;
		}
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player" && ballManager.numberToStop.ToString() == transform.name)
		{
			ballManager.ballRotate = true;

			col.transform.parent = this.transform;
			ballManager.Ballfall = false;
			ball.transform.position = transform.position;
			ballManager.rotSpeed = 0;
			// Rotation is frozen only on entry, and SetPosition unfreezes it for the next spin.
			ball.GetComponent<Rigidbody>().freezeRotation = true;
		}

	}
}
