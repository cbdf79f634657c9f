/*
 * Spins the roulette wheel and reports the result once it settles. StartRotating runs a slowing
 * spin until the ball hits this wheel's trigger, then a three-second ease toward 150 degrees
 * further on. After that, the number given earlier to SetResult is shown and the game logic is
 * told the wheel stopped.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SpAmBaseRotation : MonoBehaviour
{
	public float speed;              
	public float timeToStop;
    public bool bIsWheelStop;

    public SpAmShowResults results;

    private bool bHasBallCollider;
    int wheelResult1;
    SpAmGameLogic gameLogic;

    GameObject m_gMiddlewheel;
    /// <summary>
    /// Static, so every instance shares it. While it is true, Update turns the Object004 wheel at
    /// 30 degrees per second; OnDestroy clears it.
    /// </summary>
    public static bool m_bkeepRotating = false;
    private GameObject m_gGameLogic;
    private void OnDestroy()
    {
        m_bkeepRotating = false;
    }

    void Start()
    {
        m_gGameLogic = GameObject.FindGameObjectWithTag("GameController");
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<SpAmGameLogic>();
        m_gMiddlewheel = GameObject.Find("Object004");
    }

    void Update()
    {
        if (m_bkeepRotating) // keep rotating until all anims are done
        {
            m_gGameLogic.GetComponent<AudioSource>().loop = false;
            m_gMiddlewheel.transform.Rotate(Vector3.forward * 30f * Time.deltaTime);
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
        while (!bHasBallCollider)
        {
            var endRotation = Quaternion.AngleAxis(20.0f, Vector3.up) * transform.rotation;
            // Each frame moves a fraction speed*deltaTime toward 20 degrees ahead. At speed 20 and
            // 60 fps that is about 6.7 degrees per frame, and at the floor of 4 about 1.3.
            transform.rotation = Quaternion.Slerp(transform.rotation, endRotation, speed * Time.deltaTime);
            elapsedTime += Time.deltaTime;
            speed -= Time.deltaTime * 2f;

            if (speed < 4f)
                speed = 4f;

            yield return null;
        }
        StartCoroutine(FinalRotation());
    }

    IEnumerator FinalRotation()
    {
        float elapsedTime = 0f;
        // The target is fixed once here, so the wheel eases out and covers most of the 150 degrees
        // within the three seconds.
        var rotationAxis = Quaternion.AngleAxis(150.0f, Vector3.up) * transform.rotation;

        while (elapsedTime <= 3f)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationAxis, 1.2f * Time.deltaTime);
            elapsedTime += Time.deltaTime;
            m_bkeepRotating = true; //trigger the light and material animations
            yield return null;
        }

        // Restores the starting speed for the next spin, since Rotate lowered it.
        speed = 20f;
        bIsWheelStop = true;
        results.ShowNumber(wheelResult1, SlotGameTimer.callBackMode.PLAYERMOVED, 0);
    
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
            other.transform.parent.GetComponent<SpAmBallSpeedManager>().speed = 0;
            
        }
    }
}
