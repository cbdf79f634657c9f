using UnityEngine;

public class SpAmCloseCamMiniTimer : MonoBehaviour
{
    public Transform camPosition;       //The pivot off where the camera will be
    public Transform targetPos;     //The ball position

    private Vector3 currCamPos;
    public bool m_bGetBallPos;

    void Awake()
    {
        currCamPos = camPosition.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bGetBallPos)
        {
            // targetPos is set by the ball speed manager's SetPosition; until then it can be null
            // and this line throws once m_bGetBallPos is set.
            Vector3 targetDirection = (targetPos.position - camPosition.position).normalized;
            // The factor of 10 makes the camera ease toward the target pocket rather than snap
            // onto it.
            camPosition.rotation = Quaternion.Slerp(camPosition.rotation, Quaternion.LookRotation(targetDirection),
                                                    Time.deltaTime * 10);
        }
    }

    public void SetCamPosition()
    {
        m_bGetBallPos = true;
    }
}
