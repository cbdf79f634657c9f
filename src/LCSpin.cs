/*
 * Spins the wheel this component sits on, then settles it so the child whose name matches
 * NumberToStop faces StopPosition as seen from BasePosition. StartRotating runs Rotate for
 * m_stopDuration seconds with a decaying speed. Rotate then hands over to CheckFinalRotation,
 * which keeps spinning until the target number enters a 110 to 128 degree window. At that point it
 * notifies gameLogic and starts ToBall, which eases out the remaining angle. Awake needs a
 * GameObject tagged GameController that carries an LCGameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LCSpin : MonoBehaviour
{
    public float m_stopDuration;
    public Transform[] childObjects;

    public Transform BasePosition;
    public Transform StopPosition;
    public Transform NumberPositions;
    public LCResults results;
    public LCGameManager gameLogic;
    public float SpinningSpeed = 15f;

    /// <summary>
    /// Keyed by child GameObject name, so NumberToStop.ToString() must equal a child's name; two
    /// children with the same name make Add throw in Awake.
    /// </summary>
    private Dictionary<string, Transform> allNumbers;

    public int NumberToStop { get; set; }
    private void Awake()
    {
        allNumbers = new Dictionary<string, Transform>();

        for (int i = 0; i < childObjects.Length; i++)
        {
            allNumbers.Add(childObjects[i].gameObject.name, childObjects[i]);
        }
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<LCGameManager>();
    }
    public void StartRotating()
    {
        StartCoroutine(Rotate());
    }
    private IEnumerator Rotate()
    {           
        // Each physics step Slerps a fraction speed*deltaTime toward a rotation 20 degrees further
        // around the back axis; at speed 15 and deltaTime 0.02 that fraction is 0.3, so about 6
        // degrees per step.
        var speed = SpinningSpeed;
        float elapsedTime = 0;
        while (elapsedTime <= m_stopDuration)
        {
            var Q = Quaternion.AngleAxis(20, Vector3.back);
            transform.rotation = Quaternion.Slerp(transform.rotation, Q * transform.rotation, speed * Time.deltaTime);
            elapsedTime += Time.deltaTime;
            // Speed drops by one unit per second of elapsed time down to a floor of 5 when the
            // loaded scene is LuckyCricket and 2 otherwise; the final speed is passed on to the
            // settling phase.
            if (Application.loadedLevelName.Equals("LuckyCricket"))
            {
                if (speed > 5)
                {
                    speed -= Time.deltaTime * 1f;
                }
            }
            else
            {
                if (speed > 2)
                {
                    speed -= Time.deltaTime * 1f;
                }
            }
           


            yield return new WaitForFixedUpdate();
        }
        StartCoroutine(CheckFinalRotation(speed));
    }
    private IEnumerator CheckFinalRotation(float speed)
    {
        var towardsNumber = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
        var towardsBall = (StopPosition.position - BasePosition.position).normalized;
        var angle = Vector3.Angle(towardsNumber, towardsBall);

        do
        {
            towardsNumber = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
            angle = Vector3.Angle(towardsNumber, towardsBall);
            // Making the angle negative on the side where the cross product's y is below zero
            // keeps the loop running there: an unsigned 115 becomes -245, so only the opposite
            // side can exit.
            if (Vector3.Cross(towardsNumber, towardsBall).y < 0)
            {
                angle -= 360;
            }
            var Q = Quaternion.AngleAxis(20, Vector3.back);
            transform.rotation = Quaternion.Slerp(transform.rotation, Q * transform.rotation, speed * Time.deltaTime);
            yield return null;
        } while ((int)angle < 110 || (int)angle > 128);
        StartCoroutine(ToBall(speed, angle));
        // The game manager is told the wheel has stopped as soon as ToBall starts, before the
        // easing finishes.
        gameLogic.CheckIfWheelHasStop();
    }
    private IEnumerator ToBall(float rotateSpeed, float angle)
    {
        var towardsBall = (StopPosition.position - BasePosition.position).normalized;
        while (true)
        {
            // Each frame covers 1.5*deltaTime of the remaining angle; the angle is then recomputed
            // unsigned after the frame, and the loop only ends once it is at most 0.05 degrees.
            var Q = Quaternion.AngleAxis(angle, Vector3.back);
            transform.rotation = Quaternion.Lerp(transform.rotation, Q * transform.rotation, 1.5f * Time.deltaTime);
            yield return null;
            var towardsNumber = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
            angle = Vector3.Angle(towardsNumber, towardsBall);
            if (angle <= 0.05f)
            {
                break;
            }
        }
        yield return null;
    }
}
