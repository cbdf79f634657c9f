/*
 * Turns the close-up camera toward a point by a fraction of deltaTime times twCloseCamSpeed on
 * each call, so it needs repeated calls; a speed of zero or less only logs a message.
 */
using UnityEngine;

public class TW_CloseCam : MonoBehaviour
{
    public static TW_CloseCam Instance;

    [Header("Variables")]
    [SerializeField] private float twCloseCamSpeed;

    private void Awake()
    {
        Instance = this;
    }

    public void SetCamPosition(Vector3 pos)
    {
        if (twCloseCamSpeed > 0)
        {
            Vector3 targetDir = (pos - transform.position).normalized;

            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetDir), Time.deltaTime * twCloseCamSpeed);
        }
        else
            Debug.Log("Please set some value to twCloseCamSpeed, then only Close cam will move to ball position.");
    }
}
