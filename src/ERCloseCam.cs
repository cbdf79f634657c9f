using UnityEngine;

/// <summary>
/// Turns the camera toward targetPos once SetCamPosition is called, with a smoothed slerp each
/// frame. ERBallSpeedManager.SetPosition assigns targetPos.
/// </summary>
public class ERCloseCam : MonoBehaviour {
    public Transform camPosition;

    public Transform targetPos;

    Vector3 currCamPos;

    public bool m_bGetBallPos;

    private void Awake()
    {
        currCamPos = camPosition.position;
    }
	
	// Update is called once per frame
	void Update () {
        if (m_bGetBallPos)
        {
            Vector3 targetDir = (targetPos.position - camPosition.position).normalized;

            // A slerp fraction of 10*deltaTime, about 0.17 at 60 frames per second, covers most of
            // the remaining turn within a few frames.
            camPosition.rotation = Quaternion.Slerp(camPosition.rotation, Quaternion.LookRotation(targetDir), Time.deltaTime * 10f);
        }
    }

    public void SetCamPosition()
    {
        // Nothing here clears the flag, so tracking continues once started.
        m_bGetBallPos = true;
    }
}
