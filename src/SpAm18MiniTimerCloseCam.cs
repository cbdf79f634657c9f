/*
 * After SetCamPosition is called, turns the camera toward targetPos each frame with a smoothing
 * factor of 10 * deltaTime. SpAm18MiniTimerBallSpeedManager.SetPosition sets targetPos to the
 * winning pocket. Nothing here clears the flag, so tracking continues until another script does.
 */
using UnityEngine;

public class SpAm18MiniTimerCloseCam : MonoBehaviour 
{
	public Transform camPosition;
	public Transform targetPos;
	private Vector3 currCamPos;

	public bool m_bGetBallPos;
	void Awake()
	{
		currCamPos = camPosition.position;
	}

	void Update()
	{
		if (m_bGetBallPos) 
		{
			Vector3 targetDir = (targetPos.position - camPosition.position).normalized;
			camPosition.rotation = Quaternion.Slerp(camPosition.rotation,Quaternion.LookRotation(targetDir), Time.deltaTime * 10f);;
		}
	}

	public void SetCamPosition()
	{
		m_bGetBallPos = true;
	}
}
