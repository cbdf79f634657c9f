/*
 * Fits this camera's viewport to the screen. It reads the main camera's aspect ratio, picks one of
 * five bands and sets a fixed normalized rect for that band; the rect is applied in both Awake and
 * Start. Start also gathers the Image components of objects tagged StraightBet_Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class RouletteCameraScript : MonoBehaviour {

    Camera rouletteCamera, mainCam;
    bool flag;
    
    Image[] StraightBet_Images;
	// Use this for initialization
	void Awake () {

        GameObject obj_MainCam = GameObject.FindGameObjectWithTag("MainCamera");
        mainCam = obj_MainCam.GetComponent<Camera>();
        rouletteCamera = this.gameObject.GetComponent<Camera>();
        GetResolutionRatio();
        
    }

    void Start()
    {
        Init_StraightBetImage();
        //Get resolution ratio and set camera ViewPort dynamically
        GetResolutionRatio();
    }

    void GetResolutionRatio()
    {
        float aspectRatio = mainCam.aspect;

        // Bands are checked from widest down, and each lower bound is inclusive. Example:
        // 1920x1080 gives about 1.777, so the rect starts 28.05% across and 47% up and is 45% wide
        // and 60% high.
        if (aspectRatio >= 1.7f)
        {
            //16:9
            print("16:9 " + aspectRatio);
            SetCameraViewport(0.2805f, 0.47f, 0.45f, 0.6f);
        }
        else if (aspectRatio >= 1.6f && aspectRatio < 1.7f)
        {
            //16:10          
            print("16:10 " + aspectRatio);
            SetCameraViewport(0.29f, 0.47f, 0.43f, 0.5f);
        }
        else if (aspectRatio >= 1.5f && aspectRatio < 1.6f)
        {
            //3:2
            print("3:2 " + aspectRatio);
            SetCameraViewport(0.2805f, 0.48f, 0.45f, 0.48f);
        }
        else if (aspectRatio >= 1.33f && aspectRatio < 1.5f)
        {
            //4:3
            print("4:3 " + aspectRatio);
            SetCameraViewport(0.29f, 0.485f, 0.43f, 0.42f);
        }
        else if (aspectRatio >= 1.25f && aspectRatio < 1.33f)//kiosk
        {
            //5:4
            print("5:4 " + aspectRatio);
            SetCameraViewport(0.29f, 0.490f, 0.43f, 0.38f);
            
        }
        else
        {
            // Aspect ratios below 1.25 leave the rect as it was set in the scene.
            print("Other " + aspectRatio);
        }
    }

    void SetCameraViewport(float view_X, float view_Y, float view_W, float view_H)
    {
        // Rect values are fractions of the screen, from 0 to 1.
        rouletteCamera.rect = new Rect(view_X, view_Y, view_W, view_H);
    }

	// Update is called once per frame
	void Update () {
    }
    void Init_StraightBetImage()
    {
        GameObject[] saMarkerTags;
        saMarkerTags = GameObject.FindGameObjectsWithTag("StraightBet_Image");

        StraightBet_Images = new Image[saMarkerTags.Length];

        for (int i = 0; i < saMarkerTags.Length; i++)
        {
            // An entry stays null for a tagged object that has no Image.
            StraightBet_Images[i] = saMarkerTags[i].GetComponent<Image>();
        }

    }

}
