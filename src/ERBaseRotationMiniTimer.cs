using UnityEngine;
using System.Collections;
using TMPro;

// *****************************************
// Class responsible for Rotating wheel base
// *****************************************
public class ERBaseRotationMiniTimer : MonoBehaviour
{
    public float speed;
    public float timeToStop;
    public bool bIsWheelStop;
    public ERShowResultsMiniTimer results;

    bool bHasBallCollider;
    int wheelResult1;
    ERGameLogicMiniTimer gameLogic;
    GameObject m_gMiddlewheel;
    public static bool m_bkeepRotating;
    private bool finalRotationFlag;
    GameObject m_gGameLogic;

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

    void Start()
    {
        m_gGameLogic = GameObject.FindGameObjectWithTag("GameController");
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<ERGameLogicMiniTimer>();
        m_gMiddlewheel = GameObject.Find("Object004");

        results = (ERShowResultsMiniTimer)GameObject.FindObjectOfType(typeof(ERShowResultsMiniTimer));
    }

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
        float elapsedTime = 0.0f;
        while (!bHasBallCollider)
        {
            Quaternion rotationAxis = Quaternion.AngleAxis(20, Vector3.up) * transform.rotation;
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, speed * Time.deltaTime);
            elapsedTime += Time.deltaTime;
            speed -= Time.deltaTime * 2;
            if (speed < 4)
                speed = 4;
            yield return null;
        }
        StartCoroutine(FinalRotation());
    }

    IEnumerator FinalRotation()
    {
        float elapsedTime = 0.0f;
        Quaternion rotationAxis = Quaternion.AngleAxis(150, Vector3.up) * transform.rotation;
        while (elapsedTime <= 3f)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, 1.5f * Time.deltaTime);
            elapsedTime += Time.deltaTime;
            m_bkeepRotating = true;
            yield return null;
        }
        speed = 20;
        bIsWheelStop = true;
        results.ShowNumber(wheelResult1, "",0);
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
            bHasBallCollider = true;
    }


}
