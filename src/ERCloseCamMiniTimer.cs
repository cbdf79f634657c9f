using UnityEngine;
using System;
using Random = UnityEngine.Random;

// *****************************************
// Class responsible code for camera closeup on the wheel
// *****************************************
public class ERCloseCamMiniTimer : MonoBehaviour {

    public Transform camPosition;
    public Transform targetPos;
    Vector3 currCamPos;
    public bool m_bGetBallPos;


    // Use this for initialization
    void Awake () {
	
	currCamPos = camPosition.position;
	}
	
	// Update is called once per frame
	void Update () {
	
        if(m_bGetBallPos)
        {
            Vector3 direction = (targetPos.position - camPosition.position).normalized;
            camPosition.rotation = Quaternion.Slerp(camPosition.rotation, Quaternion.LookRotation(direction), Time.deltaTime * 10);
        }

	}

    public void SetCamPosition()
    {
        m_bGetBallPos = true;
    }
}
