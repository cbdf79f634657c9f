/*
 * Turns the camera toward targetPos: after SetCamPosition sets the flag, Update slerps
 * camPosition's rotation toward the target at Time.deltaTime × 10 each frame.
 */
using UnityEngine;

public class SpAm18CloseCam : MonoBehaviour {
	public Transform camPosition,targetPos;
	private Vector3 currCamPos;
	public bool m_bGetBallPos=false;


	void Awake()
	{
		currCamPos = camPosition.position;
	}
	void Update () {
		if (m_bGetBallPos) {
			Vector3 directionVec = (targetPos.position - camPosition.position).normalized;
			camPosition.rotation = Quaternion.Slerp (camPosition.rotation, Quaternion.LookRotation (directionVec), Time.deltaTime * 10);
		}
	}

	public void SetCamPosition()
	{
		m_bGetBallPos = true;
	}
}
