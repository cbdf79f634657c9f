/*
 * Spins the wheel base. StartRotating launches Rotate, which turns the wheel with decaying speed
 * until the ball enters this trigger. FinalRotation then eases the wheel for 3 s, shows the number
 * stored by SetResult and, in SpAm mode, calls CheckIfWheelHasStop on the game logic. The static
 * m_bkeepRotating is set during the final phase and spins the middle wheel in Update until an
 * instance is destroyed.
 */
using UnityEngine;
using System.Collections;

public class SpAmBaseRotationMiniTimer : MonoBehaviour
{

    public float speed;
    public float timeToStop;
    public bool bIsWheelStop;
    public SpAmShowResultsMiniTimer results;

    private bool bHasBallCollider;

    private int wheelResult1;
    private SpAmGameLogicMiniTimer gameLogic;

    private GameObject m_gMiddlewheel;

    /// <summary>
    /// Static, so it is shared by every instance and outlives a single spin. OnDestroy clears it.
    /// </summary>
    public static bool m_bkeepRotating = false;



    private bool finalRotationFlag = false;


    void OnDestroy()
    {
        m_bkeepRotating = false;
    }

    public bool getFinalRotationFlag()
    {
        return finalRotationFlag;
    }

    public void setFinalRotationFlag(bool flag)
    {
        finalRotationFlag = flag;
    }

    GameObject m_gGameLogic;
    // Use this for initialization
    void Start()
    {
        m_gGameLogic = GameObject.FindGameObjectWithTag("GameController");
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<SpAmGameLogicMiniTimer>();
        // The middle wheel is found by its object name, and Update turns it 30 degrees per second
        // around its forward axis.
        m_gMiddlewheel = GameObject.Find("Object004");

        results = (SpAmShowResultsMiniTimer)FindObjectOfType(typeof(SpAmShowResultsMiniTimer));
    }

    // Update is called once per frame
    void Update()
    { 
        if (m_bkeepRotating)
        { 
            m_gGameLogic.GetComponent<AudioSource>().loop = false;
            m_gMiddlewheel.transform.Rotate(Vector3.forward * 30 * Time.deltaTime);
        }
    }

    public void StartRotating()
    {
        bIsWheelStop = false;
        bHasBallCollider = false;
        StartCoroutine(Rotate());
    }

    IEnumerator Rotate()
    {
        float elapsedTime = 0f;

        while (!bHasBallCollider)       //While ball is still going on wheel
        {
            // The target is rebuilt 20 degrees ahead from the current rotation each frame, so the
            // wheel keeps turning instead of settling.
            Quaternion rotationAxis = Quaternion.AngleAxis(20, Vector3.up) * transform.rotation;

            transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, speed * Time.deltaTime);
            elapsedTime += Time.deltaTime;         
            // Speed drops 2 per second and never goes below 4. For example, a speed of 20 reaches
            // 4 after 8 seconds.
            speed -= Time.deltaTime * 2f;           //Decrease speed

            if (speed < 4)
                speed = 4;

            yield return null;
        }

        StartCoroutine(FinalRotation());
    }


    IEnumerator FinalRotation()
    {
        float elapsedTime = 0f;

        // This target is fixed once, 150 degrees ahead, so the wheel slows as it approaches it
        // over the 3 seconds.
        Quaternion rotationAxis = Quaternion.AngleAxis(150, Vector3.up) * transform.rotation;

        while (elapsedTime <= 3f)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, 1.2f * Time.deltaTime);
            elapsedTime += Time.deltaTime;
            m_bkeepRotating = true;
            yield return null;
        }

        // Resets speed to 20 so the next StartRotating starts fast.
        speed = 20f;
        bIsWheelStop = true;
        // Uses the value from SetResult, so SetResult must run before this point or the previous
        // result is shown.
        results.ShowNumber(wheelResult1, "", 0);


        if (gameLogic.bIsSpAmRoulette)
        {
            gameLogic.CheckIfWheelHasStop();
        }
    }


    public void SetResult(int num)
    {
        wheelResult1 = num;
    }


    void OnTriggerEnter(Collider other)
    {
        // Only an object tagged "Player" ends the first phase.
        if (other.transform.tag == "Player")
        {
            bHasBallCollider = true;
        }
    }

}
