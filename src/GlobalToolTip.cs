using UnityEngine;
using UnityEngine.UI;

//mouse hover tooltip
public class GlobalToolTip : MonoBehaviour {
    /// <summary>
    /// Maintain a tooltip to only one text. Only one tooltip is required to do the job.
    /// Even though the total tool type are around 7, we can maintian a common tooltip 
    /// </summary>

    [SerializeField]
    private Canvas _canvas;
    private Camera _worldCamera;
    private static GlobalToolTip _instance;
    private GameObject gToolTip;
    private bool bToolStatus;
    private Vector3 toolTipPosition;
    private Vector2 pos;
    /// <summary>
    /// Each access calls Resources.Load again, so only the instantiated copy in gToolTip should be
    /// used after startup.
    /// </summary>
    GameObject _tooltip {
        get {
            return Resources.Load("tooltip") as GameObject;
        }
    }

    Canvas canvas {
        get
        {
            // Falls back to the first Canvas found when none is assigned in the inspector. With
            // several canvases, which one is chosen is not fixed.
            if (_canvas == null)
            {
                _canvas = FindObjectOfType<Canvas>();
            }
            return _canvas;
        }
     }

    Camera worldCamera {
        get
        {
            if (_worldCamera == null)
            {
                _worldCamera = FindObjectOfType<Camera>();
            }
            return _worldCamera;
        }
    }

    public static GlobalToolTip instance {
        get
        {
            if (_instance == null)
            {
                // This is a scene lookup rather than a singleton that creates itself. It returns
                // null and logs an error when none exists.
                _instance = FindObjectOfType<GlobalToolTip>();
                if (_instance == null)
                {
                    Debug.LogError("Global Tool Tip Object is not loaded in the scene");
                }
            }
            return _instance;
        }
    }


    // Use this for initialization
    void Start () {
        InstantiateToolTipForLaterUse();
    }

    /// <summary>
    /// A single tooltip object is shared by every bet spot. Calling this again creates another copy
    /// and orphans the first.
    /// </summary>
    public void InstantiateToolTipForLaterUse() {
        gToolTip = Instantiate(_tooltip, Vector3.zero, Quaternion.identity, canvas.transform);
        gToolTip.transform.localPosition = Vector3.zero;
        gToolTip.SetActive(false);
    }

	// Update is called once per frame
	void Update () {
        followMouseWhenShowing();
	}

    /// <summary>
    /// Made the toolTip to update its position whenever the user moves the mouse cursor.
    /// </summary>
    public void followMouseWhenShowing() {
        if (bToolStatus==true) {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, canvas.worldCamera, out pos);
            gToolTip.transform.position = canvas.transform.TransformPoint(pos);
        }
    }

    /// <summary>
    /// Show the tooltip on any specific position on the screen.
    /// The tooltip automatically adjust its position to display target value.
    /// xAxis,yAxis and valueToDisplay are the values to be changed.
    /// All other values should remain const as it will be used to correctly position the tool in any specifc position on the screen.
    /// </summary>
    /// <param name="bet"> Bet class used to show the specific attributes</param>
    /// <param name="_betType">Specifies the bet type</param>
    /// <param name="position">Will use this attribute to show the tool tip</param>
    public void showToolTip(IBetRegion bet, int _betType, string _betPos, Vector3 position)
    {
        double value = bet.getTotalBetAmount();
        // Totals of 1 or less show no tooltip, so a spot holding only a bet of 1 stays silent.
        if (value > 1)
        {
            // Keeps the tooltip's current depth so that only x and y follow the given screen
            // point.
            position.z = gToolTip.transform.position.z;
            gToolTip.SetActive(true);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, position, canvas.worldCamera, out pos);
            gToolTip.transform.position = canvas.transform.TransformPoint(pos);
            gToolTip.GetComponentInChildren<Text>().text = value.ToString();
            bToolStatus = true;
        }
    }

    public void hideToolTip()
    {
        // The guard makes repeated hide calls harmless.
        if (bToolStatus == true)
        {
            gToolTip.SetActive(false);
            gToolTip.GetComponentInChildren<Text>().text = "";
            bToolStatus = false;
        }
    }
    
}
