/*
 * Spins a roulette base and shows the stored result when it stops. StartRotating starts a
 * coroutine that turns the object each frame while speed decays. It keeps turning until a trigger
 * collider tagged Player enters. A three-second final turn follows, and it sets the shared flag
 * that lets Update spin the Object004 wheel. SetResult must be called before the final turn ends,
 * because that value is the one shown.
 */
using System.Collections;
using UnityEngine;

public class NERBaseRotation : MonoBehaviour
{
    [HideInInspector]
    public float speed;

    [HideInInspector]
    public float timeToStop;

    public bool bIsWheelStop;
    
    public NERShowResults results;
    
    bool bHasBallCollider;
    int wheelResult1;

    NERGameLogic gameLogic;

    GameObject m_gMiddlewheel;

    /// <summary>
    /// Static, so one value is shared by every instance; OnDestroy clears it so the wheel stops
    /// spinning.
    /// </summary>
    public static bool m_bkeepRotating;

    bool finalRotationFlag;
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
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<NERGameLogic>();

        m_gMiddlewheel = GameObject.Find("Object004");
        results = (NERShowResults)FindObjectOfType(typeof(NERShowResults));
    }

    void Update()
    {
        if (m_bkeepRotating == true)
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

        while (bHasBallCollider == false)
        {
            Quaternion rotationAxis = Quaternion.AngleAxis(20f, Vector3.up) * transform.rotation;
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, speed * Time.deltaTime);
            elapsedTime += Time.deltaTime;

            // Speed drops by 2 per second and is floored at 4, so a starting speed of 25 reaches 4
            // after about 10.5 seconds.
            speed -= Time.deltaTime * 2f;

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
        float elapsedTime = 0f;
        // The target is fixed once, 150 degrees ahead. The slerp factor of 1.5 per second then
        // eases the object toward it.
        Quaternion rotationAxis = Quaternion.AngleAxis(150f, Vector3.up) * transform.rotation;

        while (elapsedTime <= 3f)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, 1.5f * Time.deltaTime);
            elapsedTime += Time.deltaTime;
            m_bkeepRotating = true;
            yield return null;
        }
        // Speed is restored to 25 for the next spin.
        speed = 25f;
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
