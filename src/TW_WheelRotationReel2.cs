/*
 * Spins the second reel about Y, as the third reel does. It slows until TW_BaseRotation reports
 * its wheel stopped, then runs at a fixed speed once isReel2ReadytoStop is set, and ends when
 * isReel2Stop is set. Its stop flag is what lets the third reel switch to its own fixed speed, so
 * the reels settle in order. It also holds a table that pairs pocket numbers with angles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TW_WheelRotationReel2 : MonoBehaviour
{
    public static TW_WheelRotationReel2 Instance;
    public float wheelSpeed = 0;
    public bool isReel2Stop = false;
    public bool isReel2ReadytoStop = false;
    public int numberToStop = 0;
    /// <summary>
    /// The 37 pockets of a single-zero roulette wheel, in wheel order: each of 0–36 appears exactly
    /// once. Entry i pairs with StoreWheelPos[i].
    /// </summary>
    public int[] StoreWheelNum = { 0, 32, 15, 19, 4, 21, 2, 25, 17, 34, 6, 27, 13, 36, 11, 30, 8, 23, 10, 5, 24, 16, 33, 1, 20, 14, 31, 9, 22, 18, 29, 7, 28, 12, 35, 3, 26 };
    public float[] StoreWheelPos = new float[37];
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
        childObjects = new BoxCollider[innerWheel.transform.childCount];
        for (int i = 0; i < childObjects.Length; i++)
        {
            childObjects[i] = innerWheel.transform.GetChild(i).GetComponent<BoxCollider>();
            // These values are read from the children's quaternion y components, but the fixed
            // angles below overwrite them.
            StoreWheelPos[i] = childObjects[i].transform.localRotation.y;
        }

        // Each index i gets i × 9.73 degrees, which is 360/37 rounded. For example, index 4 is
        // 38.92°, which StoreWheelNum pairs with pocket 4.
        StoreWheelPos[0] = 0f;
        StoreWheelPos[1] = 9.73f;
        StoreWheelPos[2] = 19.46f;
        StoreWheelPos[3] = 29.19f;
        StoreWheelPos[4] = 38.92f;
        StoreWheelPos[5] = 48.65f;
        StoreWheelPos[6] = 58.38f;
        StoreWheelPos[7] = 68.11f;
        StoreWheelPos[8] = 77.84f;
        StoreWheelPos[9] = 87.57f;
        StoreWheelPos[10] = 97.3f;
        StoreWheelPos[11] = 107.03f;
        StoreWheelPos[12] = 116.76f;
        StoreWheelPos[13] = 126.49f;
        StoreWheelPos[14] = 136.22f;
        StoreWheelPos[15] = 145.95f;
        StoreWheelPos[16] = 155.68f;
        StoreWheelPos[17] = 165.41f;
        StoreWheelPos[18] = 175.14f;
        StoreWheelPos[19] = 184.87f;
        StoreWheelPos[20] = 194.6f;
        StoreWheelPos[21] = 204.33f;
        StoreWheelPos[22] = 214.06f;
        StoreWheelPos[23] = 223.79f;
        StoreWheelPos[24] = 233.52f;
        StoreWheelPos[25] = 243.25f;
        StoreWheelPos[26] = 252.98f;
        StoreWheelPos[27] = 262.71f;
        StoreWheelPos[28] = 272.44f;
        StoreWheelPos[29] = 282.17f;
        StoreWheelPos[30] = 291.9f;
        StoreWheelPos[31] = 301.63f;
        StoreWheelPos[32] = 311.36f;
        StoreWheelPos[33] = 321.09f;
        StoreWheelPos[34] = 330.82f;
        StoreWheelPos[35] = 340.55f;
        StoreWheelPos[36] = 350.28f;
    }

    public void StartRotating()
    {
        isReel2Stop = false;
        isReel2ReadytoStop = false;
        StartCoroutine(Rotate());
    }


    private IEnumerator Rotate()
    {
        do
        {
            Quaternion targetRotation = Quaternion.AngleAxis(20, Vector3.up) * transform.rotation;
            // Each frame moves the reel a fraction wheelSpeed × deltaTime of the way toward 20°
            // ahead.
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, wheelSpeed * Time.deltaTime);

            // Slows only above the fixed speed while the base wheel turns. After that, speed
            // becomes 2.5, but only once isReel2ReadytoStop is true.
            if (wheelSpeed > Constraints.TwFixWheelSpeed && TW_BaseRotation.Instance.bIsWheelStop == false)
            {
                wheelSpeed -= (Time.deltaTime * Constraints.TwSpeedReduce);
            }
            else if (isReel2ReadytoStop == true)
            {
                wheelSpeed = 2.5f;
            }

            yield return null;

        } while (isReel2Stop == false);
    }

    /// <summary>
    /// Only the child at reelitemNum stays enabled. An out-of-range index disables every collider.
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
