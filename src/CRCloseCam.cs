/*
 * Turns the camera toward targetPos, which CRBallSpeedManager.SetPosition assigns, once
 * SetCamPosition is called. Each frame the Slerp factor is 10 times the frame time, so the camera
 * moves that fraction of the remaining angle.
 */
using UnityEngine;

public class CRCloseCam : MonoBehaviour
{
	public Transform camPosition;

	public Transform targetPos;

	private Vector3 currCamPos;

	public bool m_bGetBallPos;

	private void Awake()
	{
		currCamPos = camPosition.position;
	}

	private void Update()
	{
		if (m_bGetBallPos)
		{
			Vector3 normalized = (targetPos.position - camPosition.position).normalized;
			camPosition.rotation = Quaternion.Slerp(camPosition.rotation, Quaternion.LookRotation(normalized), Time.deltaTime * 10f);
		}
	}

	public void SetCamPosition()
	{
		m_bGetBallPos = true;
	}
}
