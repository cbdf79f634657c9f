/*
 * Once SetCamPosition sets the flag, Update turns camPosition each frame toward targetPos, which
 * NERBallSpeedManagerTimer.SetPosition assigns.
 */
using UnityEngine;

public class NERCloseCamTimer : MonoBehaviour {
	public Transform camPosition;
	public Transform targetPos;
	Vector3 currCamPos;

	public bool m_bGetBallPos;
	void Awake()
	{
		currCamPos = camPosition.position;
	}

	void Update()
	{
		if(m_bGetBallPos)
		{
			Vector3 dirToMove = (targetPos.position - camPosition.position).normalized;
			// A slerp factor of 10 × frame time eases the camera toward the look direction, so it
			// catches up within a fraction of a second.
			camPosition.rotation = Quaternion.Slerp(camPosition.rotation,Quaternion.LookRotation(dirToMove),Time.deltaTime * 10);

		}
	}

	public void SetCamPosition()
	{
		m_bGetBallPos = true;
	}

}
