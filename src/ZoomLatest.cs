using UnityEngine;

/// <summary>
/// Camera controller for the table scenes: two-finger pinch zooms the orthographic size, one-finger
/// drag pans only while zoomed in, and zooming fully out snaps back to the start position.
/// </summary>
public class ZoomLatest : MonoBehaviour
{
    public Canvas UICanvas;

    public float orthoZoomSpeed = 0.05f;        // The rate of change of the orthographic size in orthographic mode.
    /// <summary>
    /// The names are swapped relative to use: max_ is the smallest size (most zoomed in) and min_
    /// the largest (fully out); the Clamp in PinchZoom depends on max_ &lt;= min_.
    /// </summary>
    public float max_orthoZoomValue = 0.5f;
    public float min_orthoZoomValue = 1f;
    public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
    public bool iswheelstopped = true;                //The value to check whether scroll is enabled or not
    private Camera cam;
    private bool m_bZoom;
    private float currentCamSize;                            //The current zoom value of the camera

    private float limitX;
    private float limitY;
    private float touchX;
    private float touchY;
    private float keyX;
    private float keyY;
    Vector3 initialCamPosition;

    // Use this for initialization
    void Start()
    {
        //Get the camera component
        cam = GetComponent<Camera>();
        if (cam)
        {
            //Store the position of camera at the time of game start
            initialCamPosition = cam.gameObject.transform.position;

            //Check if camera is orthographic or perspective and store the initial zoom value accordingly
            if ((cam.orthographic))
            {
                currentCamSize = cam.orthographicSize;
            }
            else
            {
                currentCamSize = cam.fieldOfView;
            }

            iswheelstopped = true;
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (iswheelstopped)
        {
            // Pinch takes priority; one-finger panning is ignored unless a pinch has left the
            // camera zoomed in.
            if (Input.touchCount == 2)
            {
                PinchZoom();
            }
            else if (Input.touchCount == 1 && m_bZoom)
            {
                LimitCameraView();
                CameraMovement_Touch();
            }
        }
    }


    //Function to get the gap between two finger for zooming purpose
    void PinchZoom()
    {
        //Get the two touch_positions
        Touch touchzero = Input.GetTouch(0);
        Touch touchone = Input.GetTouch(1);

        //Get the current_position
        Vector2 touchzeroPrevPos = touchzero.position - touchzero.deltaPosition;
        Vector2 touchonePrevPos = touchone.position - touchone.deltaPosition;

        //Calculate the magnitude of finger separation either during touch or previous frame
        float prevTouchDeltaMag = (touchzeroPrevPos - touchonePrevPos).magnitude;
        float touchDeltaMag = (touchzero.position - touchone.position).magnitude;

        //Get the change in distance between fingers
        float deltaMagDiff = prevTouchDeltaMag - touchDeltaMag;

        //If camera is orthographic, set the orthographicSize and restrict it from becoming 0
        if ((cam.orthographic))
        {
            //Change the orthographicsize as per the deltaMagnitude diff
            currentCamSize += deltaMagDiff * orthoZoomSpeed;
            //Keep the orthographic size between max_orthoZoomValue and min_orthoZoomValue
            currentCamSize = Mathf.Clamp(currentCamSize, max_orthoZoomValue, min_orthoZoomValue);
            cam.orthographicSize = currentCamSize;

            // The 0.1 margin counts a size within 0.1 of fully out as not zoomed, so panning stops
            // and the camera snaps home before the clamp limit is reached exactly.
            if (currentCamSize < (min_orthoZoomValue - 0.1f))
            {
                m_bZoom = true;
            }
            else
            {
                m_bZoom = false;
                // Forces the size to exactly fully out so the pan limits computed from it become
                // zero.
                currentCamSize  = min_orthoZoomValue;
                touchX = 0f;
                touchY = 0f;
                //Get back to start position
                cam.gameObject.transform.position = initialCamPosition;
            }
        }
    }

    private string ActiveSceneName
    {
        get { return Application.loadedLevelName; }
    }

    private void LimitCameraView()
    {
        // The pan range grows with zoom depth. With sizes 1 and 0.5, limitY = 0.5 and limitX = 0.5
        // * aspect, so a 16:9 screen gives about 0.89.
        limitY = (min_orthoZoomValue - currentCamSize);
        limitX = limitY * cam.aspect;

        if (ActiveSceneName != "WheelOfRiches" &&
           ActiveSceneName != "Bingo" &&
           ActiveSceneName != "DiceTwister" &&
           ActiveSceneName != "DiceColor" &&
           ActiveSceneName != "DoubleChance" &&
           ActiveSceneName != "DoubleChanceTimer" &&
           ActiveSceneName != "TripleChance" &&
           ActiveSceneName != "TripleChanceTimer" &&
           ActiveSceneName != "SicBo" &&
           ActiveSceneName != "SicBoTimer" &&
           ActiveSceneName != "JokerPoker")
        {
            Debug.Log("Special LimitY");
            // For scenes outside this list the vertical range is scaled by 1.3, so limitY = 0.65
            // when the zoom depth is 0.5.
            limitY = (min_orthoZoomValue - currentCamSize) * 10 * 0.13f;
        }
    }

    void CameraMovement_Touch()
    {
        //Move camera along X axis with touch
        touchX += Input.GetTouch(0).deltaPosition.x * orthoZoomSpeed * Time.deltaTime;
        // touchX and touchY hold the accumulated pan offset; clamping them, not the transform,
        // keeps the target inside the limits for the current zoom.
        touchX = Mathf.Clamp(touchX, -limitX, limitX);

        //Move camera along Y axis with touch
        touchY += Input.GetTouch(0).deltaPosition.y * orthoZoomSpeed * Time.deltaTime;
        touchY = Mathf.Clamp(touchY, -limitY, limitY);

            //Calculate the final position of camera
            cam.gameObject.transform.position = Vector3.Lerp(cam.gameObject.transform.position, new Vector3(-touchX, -touchY, initialCamPosition.z), orthoZoomSpeed * 2);
    }

    /// <summary>
    /// Mouse wheel and keyboard path for the same zoom; it eases both position and size with a 10 *
    /// deltaTime lerp.
    /// </summary>
    void ScrollWheelZoom()
    {
        //Move the camera to current position whenever the zoom value is decreased and initial position whenever zoom value increased
        if (currentCamSize < min_orthoZoomValue - 0.1f)
        {
            CameraMovement_Key();           //To move camera with keyboard keys
        }
        else
        {
            cam.gameObject.transform.position = Vector3.Lerp(cam.gameObject.transform.position, initialCamPosition, 10 * Time.deltaTime);
        }

        //Set the zoom value here, either orthographicsize or fieldofview
        float zoomin = Input.GetAxis("Mouse ScrollWheel");
        if (zoomin != 0 && cam.orthographic)
        {
            // Scrolling up gives a positive axis value, which shrinks the size and zooms in.
            currentCamSize -= zoomin * 1;
            currentCamSize = Mathf.Clamp(currentCamSize, max_orthoZoomValue, min_orthoZoomValue);
        }

        //Calculate the current orthosize wth lerp for smoothness
        cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, currentCamSize, 10 * Time.deltaTime);
    }



    //Function to move the camera with keys
    void CameraMovement_Key()
    {
        //Move camera along X axis whenever horizontal key is pressed
        float inputx = Input.GetAxis("Horizontal") * Time.deltaTime;

        //Move camera along Y axis whenever vertical key is pressed
        float inputy = Input.GetAxis("Vertical") * Time.deltaTime;
        cam.gameObject.transform.Translate(inputx, inputy, 0);

        // The position is read after Translate and then clamped, so key movement cannot carry the
        // camera past the limits for the current zoom.
        Vector3 temp = cam.gameObject.transform.position;   //Store the current position of the camera
        LimitCameraView();              //Get the limit view of camera
        temp.x = Mathf.Clamp(temp.x, -limitX, limitX);      //Clamp the global X axis position of camera
        temp.y = Mathf.Clamp(temp.y, -limitY, limitY);      //Clamp the global Y axis position of camera
        temp.z = initialCamPosition.z;                      //Store the Z axis position of camera
        cam.gameObject.transform.position = Vector3.Lerp(cam.gameObject.transform.position, temp, 10 * Time.deltaTime);     //call the lerp function to transform from current position to calculated position for smoothness
    }

    /// <summary>
    /// Returns to the fully zoomed-out state; m_bZoom is cleared so single touches stop panning.
    /// </summary>
    public void ResetZoom()
    {
        m_bZoom = false;
        currentCamSize = min_orthoZoomValue;
        cam.orthographicSize = currentCamSize;
        touchX = 0f;
        touchY = 0f;
        cam.gameObject.transform.position = initialCamPosition;
    }
}
