/*
 * Scales this object uniformly and sets its world y from the main camera's aspect ratio. It uses
 * two parallel five-entry tables, where index 0 serves the 5:4 band and index 4 the widest. Only
 * Start fills the tables and calls PositionRoulette, so the object is positioned once.
 */
using UnityEngine;

public class RouletteScaleScript : MonoBehaviour {
    float[] scaleOffset, posOffset;
    Transform thisTransform;

	// Use this for initialization
	void Start () {
        
        thisTransform = this.transform;

        scaleOffset = new float[5];
        posOffset = new float[5];

        // scaleOffset[i] and posOffset[i] belong to the same band and must be changed together.
        scaleOffset[0] = 0.94f;
        scaleOffset[1] = 1f;
        scaleOffset[2] = 1.12f;
        scaleOffset[3] = 1.20f;
        scaleOffset[4] = 1.30f;

       
        posOffset[0] = -2.8f;
        posOffset[1] = -3.14f;
        posOffset[2] = -3.75f;
        posOffset[3] = -4.15f; 
        posOffset[4] = -4.73f; 

        PositionRoulette();
    }

    void PositionRoulette()
    {
        float aspectRatio = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().aspect;
        print("inside position()");
        // Bands run from widest down with inclusive lower bounds. Example: aspect 1.6 (16:10)
        // fails the first test and passes the second, which gives scale 1.20 and y -4.15.
        if (aspectRatio >= 1.7f)
        {
            print("16:9 " + aspectRatio);
            //16:9
            thisTransform.localScale = new Vector3(scaleOffset[4], scaleOffset[4], scaleOffset[4]);
            // Only y changes; x and z keep their current world values.
            thisTransform.position = new Vector3(thisTransform.position.x, posOffset[4], thisTransform.position.z);
        }
        else if (aspectRatio >= 1.6f && aspectRatio < 1.7f)
        {
            //16:10
            print("16:10 " + aspectRatio);
            thisTransform.localScale = new Vector3(scaleOffset[3], scaleOffset[3], scaleOffset[3]);
            thisTransform.position = new Vector3(thisTransform.position.x, posOffset[3], thisTransform.position.z);

        }
        else if (aspectRatio >= 1.5f && aspectRatio < 1.6f)
        {
            print("3:2 " + aspectRatio);
            //3:2
            thisTransform.localScale = new Vector3(scaleOffset[2], scaleOffset[2], scaleOffset[2]);
            thisTransform.position = new Vector3(thisTransform.position.x, posOffset[2], thisTransform.position.z);
        }
        else if (aspectRatio >= 1.33f && aspectRatio < 1.5f)
        {
            print("4:3 " + aspectRatio);
            //4:3         
            thisTransform.localScale = new Vector3(scaleOffset[1], scaleOffset[1], scaleOffset[1]);
            thisTransform.position = new Vector3(thisTransform.position.x, posOffset[1], thisTransform.position.z);
            
        }
        else if (aspectRatio >= 1.25f && aspectRatio < 1.33f)
        {
            print("5:4 " + aspectRatio);
            //5:4
            thisTransform.localScale = new Vector3(scaleOffset[0], scaleOffset[0], scaleOffset[0]);
            thisTransform.position = new Vector3(thisTransform.position.x, posOffset[0], thisTransform.position.z);
            
        }
        else
        {
            print("Other " + aspectRatio);
            // Below 1.25 the scale resets to 1, but the position is left as it is.
            thisTransform.localScale = new Vector3(1, 1, 1);
            //other
        }
    }
}
