/*
 * Scales and vertically places this object by the main camera's aspect ratio, using its own scale
 * and y tables, where index 0 serves 5:4 and index 4 serves aspects of 1.7 and above. Positioning
 * happens once, from Start.
 */
using UnityEngine;

public class WheelScaleScript : MonoBehaviour
{

     float[] scaleOffset, posOffset;
    Transform thisTransform;
    // Use this for initialization
    void Start()
    {

        thisTransform = this.transform;

        scaleOffset = new float[5];
        posOffset = new float[5];

        // The 4:3 and 3:2 entries share scale 1.12 but differ in y, so those two bands differ only
        // in height.
        scaleOffset[0] = 0.94f;
        scaleOffset[1] = 1.12f;
        scaleOffset[2] = 1.12f;
        scaleOffset[3] = 1.20f;
        scaleOffset[4] = 1.30f;


        posOffset[0] = -2.8f;
        posOffset[1] = -3.75f;
        posOffset[2] = -3.65f;
        posOffset[3] = -4.15f;
        posOffset[4] = -4.73f;

        PositionRoulette();
    }

    void PositionRoulette()
    {
        // The main camera is found by its tag on each call, so the scene needs an object tagged
        // MainCamera.
        float aspectRatio = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().aspect;

        // Example: aspect 1.333 (4:3) fails the first three tests and lands in the fourth, which
        // gives scale 1.12 and y -3.75.
        if (aspectRatio >= 1.7f)
        {
            //16:9
            thisTransform.localScale = new Vector3(scaleOffset[4], scaleOffset[4], scaleOffset[4]);
            // Only y is set; x and z keep their world values.
            thisTransform.position = new Vector3(thisTransform.position.x, posOffset[4], thisTransform.position.z);
        }
        else if (aspectRatio >= 1.6f && aspectRatio < 1.7f)
        {
            //16:10
            thisTransform.localScale = new Vector3(scaleOffset[3], scaleOffset[3], scaleOffset[3]);
            thisTransform.position = new Vector3(thisTransform.position.x, posOffset[3], thisTransform.position.z);

        }
        else if (aspectRatio >= 1.5f && aspectRatio < 1.6f)
        {
            //3:2
            thisTransform.localScale = new Vector3(scaleOffset[2], scaleOffset[2], scaleOffset[2]);
            thisTransform.position = new Vector3(thisTransform.position.x, posOffset[2], thisTransform.position.z);
        }
        else if (aspectRatio >= 1.33f && aspectRatio < 1.5f)
        {
            //4:3         
            thisTransform.localScale = new Vector3(scaleOffset[1], scaleOffset[1], scaleOffset[1]);
            thisTransform.position = new Vector3(thisTransform.position.x, posOffset[1], thisTransform.position.z);

        }
        else if (aspectRatio >= 1.25f && aspectRatio < 1.33f)
        {
            //5:4
            thisTransform.localScale = new Vector3(scaleOffset[0], scaleOffset[0], scaleOffset[0]);
            thisTransform.position = new Vector3(thisTransform.position.x, posOffset[0], thisTransform.position.z);

        }
        else
        {
            // Aspect ratios below 1.25 get scale 1, and the position is left unchanged.
            thisTransform.localScale = new Vector3(1, 1, 1);
            //other
        }
    }
}
