using UnityEngine;

public class PinchZoomNew : MonoBehaviour
{
    public float perspectiveZoomSpeed = 0.5f;
    public float orthoZoomSpeed = 0.1f;
    public float zoomSpeed = 0.5f;
    public float pitch;
    public float yaw;

    public GameObject m_gWheelCam, m_gUICam;
    public bool m_bZoom = false;
    public GameObject m_gPanel;

    /// <summary>
    /// Pans the UI camera from the first touch's drag; the scene must have at least one touch, or
    /// GetTouch(0) throws.
    /// </summary>
    public void CameraPostion()
    {

        if (Application.loadedLevelName == "SpecialAmRoulette18" || Application.loadedLevelName == "SpecialAmRoulette18Timer" || Application.loadedLevelName == "SpecialAmRoulette18MiniTimer")
        {
            // get the change in position
            pitch += Input.GetTouch(0).deltaPosition.x * zoomSpeed * Time.deltaTime;
            yaw += Input.GetTouch(0).deltaPosition.y * zoomSpeed * Time.deltaTime;

            // clamp it to within our min and max positions
            pitch = Mathf.Clamp(pitch, -0.65f, 0.65f);
            // The 18 scenes keep the camera in a lower vertical band, so their y range is offset
            // rather than centred on zero.
            yaw = Mathf.Clamp(yaw, 2, 2.75f);

            // set the new position
            m_gUICam.transform.position = new Vector3(-pitch, -yaw, 0);

        }



        else if (Application.loadedLevelName == "SpecialAmRoulette" || Application.loadedLevelName == "SpecialAmRouletteTimer" || Application.loadedLevelName == "SpecialAmRouletteMiniTimer" || Application.loadedLevelName == "SpecialRoulette12" || Application.loadedLevelName == "SpecialRoulette12Timer")
        {
            // get the change in position
            pitch += Input.GetTouch(0).deltaPosition.x * zoomSpeed * Time.deltaTime;
            yaw += Input.GetTouch(0).deltaPosition.y * zoomSpeed * Time.deltaTime;

            // clamp it to within our min and max positions
            pitch = Mathf.Clamp(pitch, -0.65f, 0.65f);
            // Other roulette layouts pan symmetrically around the origin; scenes not listed do not
            // move the camera.
            yaw = Mathf.Clamp(yaw, -0.5f, 0.5f);

            // set the new position
            m_gUICam.transform.position = new Vector3(-pitch, -yaw, 0);
        }

    }
}
