using UnityEngine;

public class Roulette12CloseCam : MonoBehaviour
{
    public Transform camPosition;
    public Transform targetPos;

    Vector3 currCamPos;

    public bool m_bGetBallPos = false;
    void Awake () 
    {
        // Stored once at startup before the camera starts turning.
        currCamPos = camPosition.position;

    }

    //Will turn the camera to look at the number where the ball stops.
    void FixedUpdate()
    {
        if(m_bGetBallPos)
        {
            // targetPos must already be set by the ball manager before this flag is turned on.
            Vector3 direction = (targetPos.position - camPosition.position).normalized;
            camPosition.rotation = Quaternion.Slerp(camPosition.rotation, Quaternion.LookRotation(direction), Time.fixedDeltaTime * 10f);


        }
    }

    /// <summary>
    /// Starts turning the camera towards the target number.
    /// </summary>
    public void SetCamPosition ()
    {
        m_bGetBallPos = true;
    }   
}
