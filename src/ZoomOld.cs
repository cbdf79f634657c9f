using UnityEngine;

/// <summary>
/// Earlier pinch and pan controller that shows its state through OnGUI labels.
/// </summary>
public class ZoomOld : MonoBehaviour {

	public float pitch;
	public float yaw;
	private float pitchlimit;
	private float yawlimit;
	public  float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
	public  float orthoZoomSpeed = 0.1f;        // The rate of change of the orthographic size in orthographic mode.
	public bool m_bZoom; 
	public float moveSpeed = 0.5f;    //Speed of movement of camera
	public Camera cam;
	public Canvas myCanvas;
	/// <summary>
	/// Static, so the most recently started instance sets the home position shared by all of them.
	/// </summary>
	public static Vector3 initialCamPos;
	// Use this for initialization
	void Start () {
		if (myCanvas)
		{
			if (myCanvas.renderMode != RenderMode.WorldSpace ) {
				myCanvas.renderMode = RenderMode.WorldSpace;
			}
		}
		initialCamPos = cam.transform.position;
	}
	
	void Update () {
		if (Input.touchCount == 1) {
			if (m_bZoom) {
				CameraPosition ();
			}
		}
		else if (Input.touchCount == 2)
		{      // Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);

			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			// A pinch with no change in finger distance leaves the zoom and limits untouched.
			if (deltaMagnitudeDiff.Equals (0)) {
				return;
			}
			// If the camera is orthographic...
			if (cam.orthographic)
			{
				// ... change the orthographic size based on the change in distance between the touches.
				cam.orthographicSize += (deltaMagnitudeDiff )* orthoZoomSpeed;

				// Make sure the orthographic size never drops below 0.5.
				cam.orthographicSize = Mathf.Max(cam.orthographicSize, 0.5f);

				if (cam.orthographicSize <= 0.8f) {
					m_bZoom = true;
					// The vertical limit is first derived from 1.0 to set the horizontal one, then
					// rebuilt from 1.2. At size 0.5 this gives pitchlimit 0.5 * aspect and
					// yawlimit 0.7.
					yawlimit = 1f - cam.orthographicSize;
					pitchlimit = yawlimit * cam.aspect;
					yawlimit = 1.2f - cam.orthographicSize;
				}
				else if (cam.orthographicSize > 0.8f) {
					// Any size above 0.8 counts as zoomed out and resets to size 1 at the start
					// position.
					ResetProperties ();
				}
			}
			
		}
	}
	public void CameraPosition()
	{
		Touch touchZero = Input.GetTouch(0);
		// A stationary touch returns early so the position is not rewritten every frame.
		if (touchZero.deltaPosition.Equals (new Vector2 ())) {
			return;
		}
		pitch+=touchZero.deltaPosition.x * moveSpeed * Time.deltaTime ;
		yaw+= touchZero.deltaPosition.y * moveSpeed * Time.deltaTime;
		// The limits are measured from the start position, so a camera that starts away from the origin
		// pans around its home position.
		yaw = Mathf.Clamp(yaw,-yawlimit,yawlimit);
		pitch =Mathf.Clamp(pitch,-pitchlimit,pitchlimit);
		cam.transform.position= new Vector3(initialCamPos.x-pitch,initialCamPos.y-yaw,cam.transform.position.z);
	}
	void ResetProperties()
	{
		cam.transform.position = initialCamPos;
		pitch=yaw=0;
		pitchlimit=yawlimit=0;
		m_bZoom = false; 
		if (cam.orthographic) {
			cam.orthographicSize = 1;
		}
	}
	void OnGUI()
	{
		GUI.Label (new Rect(20,40,100,50),"m_bZoom:"+m_bZoom.ToString());
		GUI.Label (new Rect(120,40,100,50),"cam position:"+cam.transform.position.ToString());
		GUI.Label (new Rect(240,40,100,50),"yaw: "+yaw.ToString() +" , and pitch:"+pitch.ToString());
	}
}
