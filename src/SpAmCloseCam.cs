/*
 * Once SetCamPosition is called, turns the camera toward targetPos, which
 * SpAmBallSpeedManager.SetPosition sets. Each frame it covers a share of deltaTime*10 of the
 * remaining rotation.
 */
using UnityEngine;

public class SpAmCloseCam : MonoBehaviour
{
    public Transform camPosition;
    public Transform targetPos;
    private Vector3 currCamPos;
    public bool m_bGetBallPos = false;
    void Awake()
    {
        currCamPos = camPosition.position;
    }

    void Update()
    {
        if (m_bGetBallPos) 
        {
            Vector3 direction = (targetPos.position - camPosition.position).normalized;
            camPosition.rotation = Quaternion.Slerp(camPosition.rotation,Quaternion.LookRotation(direction),Time.deltaTime * 10f);
        }
    }
 
	public void SetCamPosition() {
        m_bGetBallPos = true;
    }
}
