/*
 * Spins the wheel base until the ball touches it, then eases it through a last turn and reports
 * the result. StartRotating runs Rotate, which each frame slerps the base toward 20 degrees
 * further about Y while speed decays toward a floor of 4. This continues until OnTriggerEnter sees
 * the Player-tagged ball. FinalRotation then eases toward a fixed target 150 degrees ahead for 3
 * seconds and sets the static m_bkeepRotating that makes Update turn Object004. It then shows the
 * number stored by SetResult through ERShowResultsTimer, so SetResult must be called before that
 * point.
 */
using UnityEngine;
using System.Collections;

public class ERBaseRotationTimer : MonoBehaviour {

    public float speed;
    public float timeToStop;
    public bool bIsWheelStop;
    public ERShowResultsTimer results;    
    bool bHasBallCollider;
    private int wheelResult1;

    public bool getFinalRotationFlag()
    {
        return finalRotationFlag;
    }

    public void setFinalRotationFlag(bool flag)
    {
        finalRotationFlag = flag;
    }

    private ERGameLogicTimer gameLogic;
    private GameObject m_gMiddlewheel;
    /// <summary>
    /// Static, so the flag is shared by every instance; once FinalRotation sets it, Update keeps
    /// the middle wheel turning at 30 degrees per second until it is cleared, as OnDestroy does.
    /// </summary>
    public static bool m_bkeepRotating;
    private void OnDestroy()
    {
        m_bkeepRotating = false;
    }

    bool finalRotationFlag = false;
    GameObject m_gGameLogic;
    void Start () {
        m_gGameLogic = GameObject.FindGameObjectWithTag("GameController");
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<ERGameLogicTimer>();
        m_gMiddlewheel = GameObject.Find("Object004");
        results = (ERShowResultsTimer)FindObjectOfType(typeof(ERShowResultsTimer));
    }

    void Update()
    {
        if(m_bkeepRotating)
        {
            m_gGameLogic.GetComponent<AudioSource>().loop = false;
            m_gMiddlewheel.transform.Rotate(Vector3.forward* Time.deltaTime * 30);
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
        float elapsedTime = 0;
        while (bHasBallCollider == false)
        {
            Quaternion rotationAxis = Quaternion.AngleAxis(20.0f, Vector3.up) * transform.rotation;
            // Slerp's factor is clamped to 1; at speed 20 and a 0.016 s frame it is 0.32, turning
            // about 6.4 of the 20 degrees. Speed falls by 2 per second, so from 20 it reaches the
            // floor of 4 after 8 seconds.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, speed * Time.deltaTime);
            
            elapsedTime += Time.deltaTime;
            speed -= Time.deltaTime * 2.0f ;
            if (speed < 4f)
            {
                speed = 4f;
            }
            yield return null;
        }
        StartCoroutine(FinalRotation());

    }

    IEnumerator FinalRotation()
    {
        float elapsedTime = 0;
        // The target is fixed once, so each frame closes 1.5 × deltaTime of the remaining gap;
        // after 3 seconds about 1% remains, which is roughly 148 of the 150 degrees.
        Quaternion rotationAxis = Quaternion.AngleAxis(150.0f, Vector3.up) * transform.rotation;
        while (elapsedTime <= 3.0f)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, 1.5f * Time.deltaTime);
            elapsedTime += Time.deltaTime;
            m_bkeepRotating = true;
            yield return null;
        }
        // Restores speed so the next StartRotating begins fast again.
        speed = 20f;
        bIsWheelStop = true;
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
        if (other.transform.tag == "Player")
        {
            bHasBallCollider = true;
        }
    }
}
