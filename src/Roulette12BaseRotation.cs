/*
 * Spins the wheel base until the ball touches its trigger, then eases it for five more seconds
 * before reporting the result. StartRotating clears the stop flags and starts Rotate, which slerps
 * toward a 20-degree offset each frame with a decaying speed floored at 4. After the hit,
 * FinalRotation turns toward a fixed 150-degree target and sets the static keep-rotating flag so
 * FixedUpdate spins the middle wheel. It then shows the number stored by SetResult and tells the
 * game logic the wheel has stopped, so SetResult needs to be called before then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Roulette12BaseRotation : MonoBehaviour 
{

    /// <summary>
    /// The base will stop once the ball stops
    /// </summary>
  
    public float speed;
    public float timeToStop;
    public bool bIsWheelStop;
    public Roulette12ShowResults results;
    bool bHasBallCollider;
    int wheelResult1;
    Roulette12GameLogic gameLogic;

    GameObject m_gMiddlewheel;
    /// <summary>
    /// Static, so it is shared by every instance; OnDestroy sets it back to false.
    /// </summary>
    public static bool m_bkeepRotating = false;

    GameObject m_gGameLogic;

    private void OnDestroy()
    {
        m_bkeepRotating = false;
    }

    void Start()
    {
        m_gGameLogic = GameObject.FindGameObjectWithTag("GameController");
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<Roulette12GameLogic>();
        // Finds the middle wheel by the object name Object004; FixedUpdate relies on it whenever
        // keep-rotating is set.
        m_gMiddlewheel = GameObject.Find("Object004");

        results = (Roulette12ShowResults)FindObjectOfType(typeof(Roulette12ShowResults));
    }

    void FixedUpdate()
    {
        if(m_bkeepRotating)
        {
            m_gGameLogic.transform.GetComponent<AudioSource>().loop = false;
            m_gMiddlewheel.transform.Rotate(Vector3.forward * 40f * Time.deltaTime);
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

        while (!bHasBallCollider)
        {
            Quaternion rotationAxis = (Quaternion.AngleAxis(20, Vector3.up) * transform.rotation);
            // The target is always 20 degrees ahead, so each frame turns a fraction speed*dt of
            // that. At speed 30 and 0.02 s the fraction is 0.6, about 12 degrees.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, speed * Time.smoothDeltaTime);
            elapsedTime += Time.deltaTime;

            //this will run full speed initially
            speed -= Time.deltaTime * 2f;
            // For example, starting from 30, speed falls by 2 per second and reaches the floor of
            // 4 after 13 seconds.
            if (speed < 4)
                speed = 4;
            yield return null;
        }
        
        
        //after ball has collided with the base, let the base rotate 
        //for more 5 seconds and then finally stop.
        StartCoroutine(FinalRotation());
    }

    IEnumerator FinalRotation ()
    {
        float elapsedTime = 0;

        // The target is fixed once at 150 degrees ahead, so the base slows as it closes in instead
        // of turning at a constant rate.
        Quaternion rotationAxis = (Quaternion.AngleAxis(150, Vector3.up) * transform.rotation);

        while (elapsedTime <= 5)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, 0.6f * Time.deltaTime);
            elapsedTime += Time.deltaTime;

            m_bkeepRotating = true;

            yield return null;
        }

        // Resets speed to 30, because Rotate decays it and leaves it at the floor of 4.
        speed = 30;
        bIsWheelStop = true;

        results.ShowNumber(wheelResult1, "", 0);

        gameLogic.CheckIfWheelHasStop();

    }

    public void SetResult(int num)
    {
        wheelResult1 = num;
    }
    
     private void OnTriggerEnter(Collider other)
    {
        // Any Player-tagged collider ends the first phase, and Rotate exits its loop on its next
        // frame.
        if (other.transform.tag == "Player")
        {
            bHasBallCollider = true;
        }
    }
}
