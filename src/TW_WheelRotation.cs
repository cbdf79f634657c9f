/*
 * Spins the third reel about Y in a coroutine. It slows toward Constraints.TwFixWheelSpeed until
 * reel 2 reports stopped, then holds a fixed speed until isReel3Stop is set from outside.
 * RemoveColliders leaves only one pocket collider enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TW_WheelRotation : MonoBehaviour
{
    public static TW_WheelRotation Instance;
    public float wheelSpeed = 0;
    public bool isReel3Stop = false;
    public bool isReel3ReadytoStop = false;
    public int numberToStop = 0;
    public float angle = 0;
    public Transform innerWheel;


    BoxCollider[] childObjects;
    [SerializeField]
    private Transform basePosition;
    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Children of innerWheel are indexed in hierarchy order, and RemoveColliders uses that
        // order.
        childObjects = new BoxCollider[innerWheel.transform.childCount];
        for (int i = 0; i < childObjects.Length; i++)
        {
            childObjects[i] = innerWheel.transform.GetChild(i).GetComponent<BoxCollider>();
        }
    }

    public void StartRotating()
    {
        isReel3Stop = false;
        isReel3ReadytoStop = false;
        StartCoroutine(Rotate());
    }


    private IEnumerator Rotate()
    {
        do
        {
            Quaternion targetRotation = Quaternion.AngleAxis(20, Vector3.up) * transform.rotation;
            // Each frame moves the reel a fraction of the way toward 20° ahead. With wheelSpeed
            // 2.5 and a 0.02 s frame, t is 0.05, so the reel turns about 1°.
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, wheelSpeed * Time.deltaTime);

            // Speed drops only while it is above the fixed speed and reel 2 is still turning. Once
            // reel 2 stops, speed is set to 2.5.
            if (wheelSpeed > Constraints.TwFixWheelSpeed && TW_WheelRotationReel2.Instance.isReel2Stop == false)
            {
                wheelSpeed -= (Time.deltaTime * Constraints.TwSpeedReduce);
            }
            else if (TW_WheelRotationReel2.Instance.isReel2Stop == true)
            {
                wheelSpeed = 2.5f;
            }
            // The stop flag is checked after the yield, so the loop runs at least one frame.
            yield return null;

        } while (isReel3Stop == false);
    }

    /// <summary>
    /// Enables only the child at reelitemNum and disables the rest. An index outside the children
    /// disables them all.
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
