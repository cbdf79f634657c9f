using UnityEngine;

// To show the closing of the camera view when ball glides towards the middle.
public class SpAmCloseCamTimer : MonoBehaviour {


	public Transform camPosition;
	public Transform targetPos;
	private Vector3 currCamPos;

	public bool 		m_bGetBallPos;
	// Use this for initialization
	void Awake () 
	{
		currCamPos = camPosition.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The camera turns toward targetPos, which the ball manager sets to the winning pocket,
		// using a smoothing rate of 10 per second.
		if(m_bGetBallPos)
		{
			Vector3 direction = (targetPos.position - camPosition.position).normalized;
			camPosition.rotation = Quaternion.Slerp(camPosition.rotation, Quaternion.LookRotation(direction),Time.deltaTime*10f);
		}
	}

	public void SetCamPosition()
	{
		m_bGetBallPos = true;
	}
}
