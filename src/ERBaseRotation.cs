/*
 * Spins the base wheel with decaying speed until the ball enters its trigger, then eases it about
 * 150 degrees further for three seconds and shows the stored result. FinalRotation sets the static
 * m_bkeepRotating, which makes Update in every instance turn the Object004 wheel at 30 degrees per
 * second and stop looping the controller's audio. OnDestroy clears that flag. SetResult must store
 * the number before FinalRotation finishes.
 */
using UnityEngine;
using System.Collections;

public class ERBaseRotation : MonoBehaviour
{
    public float speed;

    public float timeToStop;

    public bool bIsWheelStop;

    public ERShowResults results;

    private bool bHasBallCollider;

    int wheelResult1;

    private ERGameLogic gameLogic;

    private GameObject m_gMiddlewheel;

    /// <summary>
    /// Static, so it is shared by all instances and stays true across spins until an instance is
    /// destroyed.
    /// </summary>
    public static bool m_bkeepRotating = false;
    bool finalRotationFlag = false;

    private GameObject m_gGameLogic;

    private void OnDestroy()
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

        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<ERGameLogic>();
        m_gMiddlewheel = GameObject.Find("Object004");
        results = (ERShowResults)FindObjectOfType(typeof(ERShowResults));
    }

    void Update()
    {
        if (m_bkeepRotating) {
            m_gGameLogic.GetComponent<AudioSource>().loop = false;
            m_gMiddlewheel.transform.Rotate(Vector3.forward * 30.0f * Time.deltaTime);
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

        // Ends only when OnTriggerEnter sees an object tagged Player, and it has no time limit.
        while (!bHasBallCollider)
        {
            var defaultrotationAxis = Quaternion.AngleAxis(20, Vector3.up);
            var final = defaultrotationAxis * transform.rotation;
            transform.rotation = Quaternion.Slerp(transform.rotation, final, speed * Time.deltaTime);

            elapsedTime += Time.deltaTime;
            speed -= Time.deltaTime * 2;

            // Speed loses 2 per second down to a floor of 4. At 4 and a 0.02 s frame, each step is
            // 0.08 of 20 degrees, about 1.6 degrees.
            if (speed < 4)
            {
                speed = 4;
            }
            yield return null;
        }
        StartCoroutine(FinalRotation());
    }

    IEnumerator FinalRotation()
    {
        float elapsedTime = 0;

        var rotationAxis = Quaternion.AngleAxis(150, Vector3.up);
        // The target is fixed once, so the wheel decelerates toward a point 150 degrees ahead
        // rather than chasing a moving goal.
        var final = rotationAxis * transform.rotation;

        while (elapsedTime <= 3.0f)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, final, 1.5f * Time.deltaTime);
            elapsedTime += Time.deltaTime;

            m_bkeepRotating = true;
            yield return null;
        }

        // Rotate decays speed, so it is restored here for the next StartRotating.
        speed = 25;
        bIsWheelStop = true;
        results.ShowNumber(wheelResult1,"",0);

        if (gameLogic.bIsSpAmRoulette)
        {
            gameLogic.CheckIfWheelHasStop();
        }
    }

    public void SetResult(int num) {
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
