/*
 * On awake, hides the Android panel if it is active and always shows the desktop panel.
 */
using UnityEngine;

public class CameraProjection : MonoBehaviour
{
    public GameObject AndroidPanel, DesktopPanel;
    void Awake()
    {
        if(AndroidPanel.activeSelf) AndroidPanel.SetActive(false);
        DesktopPanel.SetActive(true);
    }
}
