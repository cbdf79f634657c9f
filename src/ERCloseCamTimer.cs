/*
 * Turns the close-up camera toward a target transform once SetCamPosition enables tracking;
 * ERBallSpeedManagerTimer.SetPosition sets that target to the chosen pocket. Each frame the
 * rotation eases toward the target by a factor of 10 × deltaTime.
 */
using UnityEngine;

public class ERCloseCamTimer : MonoBehaviour {

    public Transform camPosition;
    public Transform targetPos;

    Vector3 currCamPos;
    public bool m_bGetBallPos;
   
    void Awake()
    {
        currCamPos = camPosition.position;
    }
	// Update is called once per frame
	void Update () {
        if (m_bGetBallPos)
        {
            Vector3 direction = (targetPos.position - camPosition.position).normalized;
            camPosition.rotation = Quaternion.Slerp(camPosition.rotation, Quaternion.LookRotation(direction), Time.deltaTime * 10f);
        }
	}

    public void SetCamPosition()
    {
            m_bGetBallPos = true;
    }
}
