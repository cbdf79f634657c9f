using UnityEngine;


//This script can be attached to the main camera for a position where the player has a closer perspective view of the game.

public class NERCloseCam : MonoBehaviour
{
    public Transform camPosition;
    public Transform targetPos;

    Vector3 currCamPos;

    public bool m_bGetBallPos;

    void Awake()
    {
        // Stored once here; nothing below reads it again.
        currCamPos = camPosition.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bGetBallPos)
        {
            //This us used to point the camera towards the destinate position, So that the camera always focuses on the moving ball
            Vector3 direction = (targetPos.position - camPosition.position).normalized;
            //apply the direction to the rotation
            camPosition.rotation = Quaternion.Slerp(camPosition.rotation, Quaternion.LookRotation(direction), Time.deltaTime * 10f);
        }
    }

    public void SetCamPosition()
    {
        m_bGetBallPos = true;
    }
}
