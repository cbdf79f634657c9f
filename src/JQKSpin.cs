/*
 * Spins a wheel through three chained coroutines and reports back to the game manager tagged
 * GameController. Rotate turns the wheel for m_stopDuration seconds while easing its speed down,
 * then stops bonus updates. CheckFinalRotation keeps turning until the child named after
 * NumberToStop sits 110 to 128 degrees from the stop direction. ToBall then closes that gap and
 * calls CheckIfWheelHasStop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Send number to stop.
/// </summary>
public class JQKSpin : MonoBehaviour
{
   
    [HideInInspector]
    public int NumberToStop { get; set; }

    [SerializeField]
    public float m_stopDuration;

    public Transform[] childObjects;
    public Transform BasePosition;
    public Transform StopPosition;
    public Transform NumberPositions;
    public JQKResults results;
    [SerializeField]
    public float SpinningSpeed = 15f;

    private JQKGameManager gameLogic;
    

    private Dictionary<string, Transform> allNumbers;

    /// <summary>
    /// Children are keyed by GameObject name so NumberToStop.ToString() can find its slot; two
    /// children with the same name make Add throw.
    /// </summary>
    private void Awake()
    {
        allNumbers = new Dictionary<string, Transform>();

        for(int i = 0; i < childObjects.Length; i++)
        {
            allNumbers.Add(childObjects[i].gameObject.name, childObjects[i]);
        }

        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<JQKGameManager>();
    }

    public void StartRotating()
    {
        StartCoroutine(Rotate());
    }

    IEnumerator Rotate()
    {
        float speed = SpinningSpeed;
        float elapsedTime = 0;
       

        while (elapsedTime <= m_stopDuration)
        {
            // Each step aims 20 degrees past the current rotation and Slerp covers speed times
            // deltaTime of that turn, so at speed 15 and a 0.02 second frame the wheel turns about
            // 6 degrees.
            Quaternion nextAngle = Quaternion.AngleAxis(20f, Vector3.back) * transform.rotation;
            transform.rotation = Quaternion.Slerp(transform.rotation, nextAngle, speed * Time.deltaTime);
            elapsedTime += Time.deltaTime;
           
            if (Application.loadedLevelName.Equals("CardRoulette"))
            {

               
                // Speed falls by one per second to a floor of 5 in the CardRoulette scene and 2
                // elsewhere; starting from 15 it reaches 5 after about ten seconds.
                if (speed > 5f)
                {
                    speed -= Time.deltaTime * 1;
                }
            }
            else
            {
                if (speed > 2f)
                {
                    speed -= Time.deltaTime * 1;
                }
            }

            yield return new WaitForFixedUpdate();
        }

        gameLogic.StopUpdatingBonus();
   

        StartCoroutine(CheckFinalRotation(speed));
   
    }

    IEnumerator CheckFinalRotation(float speed)
    {
        Vector3 towardsNumber = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;

        Vector3 towardsBall = (StopPosition.position - BasePosition.position).normalized;
        float angle = Vector3.Angle(towardsNumber, towardsBall);

        do
        {
            towardsNumber = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;

            angle = Vector3.Angle(towardsNumber, towardsBall);
            // A negative cross-product y pushes the angle below zero, for example 120 becomes
            // -240, so the loop only ends with the number on one side, between 110 and 128 after
            // truncation.
            float sign = (Vector3.Cross(towardsNumber, towardsBall).y < 0) ? -1 : 1;
            if (sign < 0)
                angle = angle - 360f;

            Quaternion nextAngle = Quaternion.AngleAxis(20f, Vector3.back) * transform.rotation;
            transform.rotation = Quaternion.Slerp(transform.rotation, nextAngle, speed * Time.deltaTime);

            yield return null;

        } while ((int)angle < 110 || (int)angle > 128);

        StartCoroutine(ToBall(speed, angle));
    }

    IEnumerator ToBall(float rotateSpeed, float angle)
    {
        Vector3 towardsBall = (StopPosition.position - BasePosition.position).normalized;
        
        do
        {
            // Turns by the remaining angle at a Lerp factor of 1.5 times deltaTime, recomputing
            // the unsigned angle each frame until it is under 0.05 degrees.
            Quaternion nextAngle = Quaternion.AngleAxis(angle, Vector3.back) * transform.rotation;
                transform.rotation = Quaternion.Lerp(transform.rotation, nextAngle, 1.5f * Time.deltaTime);

            yield return null;

            Vector3 towardsNumber = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
            angle = Vector3.Angle(towardsNumber, towardsBall);
        }
        while (angle > 0.05f);

        gameLogic.CheckIfWheelHasStop();
        yield return null;
    }
}
