/*
 * Spins the base wheel until the ball lands, then eases it to a stop. StartRotating runs Rotate,
 * which loops until TW_CollisionForce sets bHasBallCollider. FinalRotation then sets bIsWheelStop,
 * which lets the collision code start stopping reel 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TW_BaseRotation : MonoBehaviour
{
    public static TW_BaseRotation Instance;
    float speed;
    public bool bIsWheelStop = false;
    public bool bHasBallCollider = false;
    public Transform innerWheel;
    public BoxCollider[] childObjects;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Colliders are cached in child order, so index i in RemoveColliders means the innerWheel
        // child at position i.
        childObjects = new BoxCollider[innerWheel.transform.childCount];
        for (int i = 0; i < childObjects.Length; i++)
        {
            childObjects[i] = innerWheel.transform.GetChild(i).GetComponent<BoxCollider>();
        }
    }

    public void StartRotating()
    {
        bIsWheelStop = false;
        bHasBallCollider = false;
        // The coroutine's first step runs inside StartCoroutine, before speed is set on the next
        // line.
        StartCoroutine(Rotate());
        speed = 15f;
    }

    IEnumerator Rotate()
    {
        float elapsedTime = 0f;
        while (!(bHasBallCollider))
        {
            var rotationAxis = Quaternion.AngleAxis(20f, Vector3.up) * transform.rotation;
            // Each frame turns a fraction of speed times deltaTime toward a point 20 degrees
            // ahead. Speed falls by TwSpeedReduce per second down to TwFixWheelSpeed, so 15
            // reaches 4 after about 5.5 seconds.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, speed * Time.deltaTime);
            elapsedTime += Time.deltaTime;

            if (speed > Constraints.TwFixWheelSpeed)
            {
                speed = speed - (Time.deltaTime * Constraints.TwSpeedReduce);
            }
            yield return null;
        }
        StartCoroutine(FinalRotation());
    }

    IEnumerator FinalRotation()
    {
        float elapsedTime = 0f;
        // The target is set once, 80 degrees past the current rotation, and the wheel moves toward
        // it for about five seconds.
        var rotationAxis = Quaternion.AngleAxis(80, Vector3.up) * transform.rotation;
        while (elapsedTime <= 5f)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, 1.2f * Time.deltaTime);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        speed = 15f;
        bIsWheelStop = true;
    }

    /// <summary>
    /// Leaves only the collider at reelitemNum enabled; an index outside the array disables every
    /// collider.
    /// </summary>
    public void RemoveColliders(int reelitemNum)
    {
        for (int i = 0; i < childObjects.Length; i++)
        {
            if (i != reelitemNum)
            {
                if (childObjects[i].enabled)
                {
                    childObjects[i].enabled = false;
                }
            }
            else
            {
                if (childObjects[i].enabled == false)
                {
                    childObjects[i].enabled = true;
                }
            }
        }
    }
}
