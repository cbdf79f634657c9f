/*
 * While m_bGetBallPos is set, turns camPosition each physics step to face targetPos, smoothing
 * with Slerp at ten times the frame time.
 */
using UnityEngine;

public class Roulette12TimerCloseCam : MonoBehaviour {
	public Transform camPosition;
	public Transform targetPos;
	private Vector3 currCamPos;

	public bool m_bGetBallPos = false;

	void Awake () {
		currCamPos = camPosition.position;
	}

	void FixedUpdate() {
		if (m_bGetBallPos) {
			Vector3 dir = (targetPos.position - camPosition.position).normalized;

			camPosition.rotation =  Quaternion.Slerp (camPosition.rotation, Quaternion.LookRotation (dir), Time.deltaTime * 10f);
		}
	}

	public void SetCamPosition() {
		m_bGetBallPos = true;
	}
}
