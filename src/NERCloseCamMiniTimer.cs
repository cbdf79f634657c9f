using UnityEngine;
[System.Serializable]
/// <summary>
/// NERC lose cam min timer.
/// </summary>
public class NERCloseCamMiniTimer : MonoBehaviour
{
    /// <summary>
    /// The cam position.
    /// </summary>
    public Transform camPosition;


    /// <summary>
    /// The target position.
    /// </summary>
    public Transform targetPos;

    /// <summary>
    /// The curr cam position.
    /// </summary>
    private Vector3 currCamPos;

    /// <summary>
    /// The m b get ball position.
    /// </summary>
    public bool m_bGetBallPos = false;
    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake ()
	{
		// Stored at Awake and not read again in this class.
		currCamPos = camPosition.position;
	}


    /// <summary>
    /// Update this instance.
    /// </summary>
	void Update ()
	{
		// Once enabled, the camera turns toward targetPos every frame; targetPos must already be
		// set.
		if (m_bGetBallPos) 
		{			
			Vector3 direction = (targetPos.position - camPosition.position).normalized;
			camPosition.rotation = Quaternion.Slerp (camPosition.rotation, Quaternion.LookRotation (direction), Time.deltaTime * 10);			
		}
	}

    /// <summary>
    /// Sets the cam position.
    /// </summary>
    public void SetCamPosition()
	{
        m_bGetBallPos = true;
	}
}
