/*
 * Once SetCamPosition sets m_bGetBallPos, turns camPosition each frame toward targetPos, which the
 * ball speed manager assigns to the target pocket.
 */
using UnityEngine;

public class SpAm18TimerCloseCam : MonoBehaviour 
{
    public Transform camPosition;
    public Transform targetPos;
    Vector3 currCamPos;
    public bool m_bGetBallPos;
	void Awake()
    {
        currCamPos = camPosition.position;
    }

	void Update () 
    {
        if (m_bGetBallPos)
        {
            Vector3 _direction = (targetPos.position - camPosition.position).normalized;
            // Each frame covers 10 * deltaTime of the remaining angle, so the turn eases in and
            // stays locked on the target.
            camPosition.rotation = Quaternion.Slerp(camPosition.rotation, Quaternion.LookRotation(_direction), Time.deltaTime * 10);
        }
	}
    public void SetCamPosition()
    {
        m_bGetBallPos = true;
    }
}
