/*
 * Spins the wheel and brings NumberToStop under the stop marker through three chained coroutines.
 * Rotate spins freely for about four seconds while slowing. CheckFinalRotation keeps spinning
 * until the target lies within an angle window of the marker. ToBall then eases it into line and
 * notifies the game logic and the results display. NumberToStop must be set before spinning and
 * must match a child object's name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WheelOfRichesSpin : MonoBehaviour
{
    public Transform[] childObjects = null;

    public float SpinningSpeed = 15.0f;
    public Transform BasePosition;
    public Transform StopPosition;
    public Transform NumberPositions;

    public WheelOfRichesResults results;

    private WheelOfRichesLogic gameLogic;

    private Dictionary<string, Transform> allNumbers;

    public int NumberToStop { get; set; }

    private void Awake()
    {
        allNumbers = new Dictionary<string, Transform>();

        for (int i = 0; i < childObjects.Length; i++)
        {
            allNumbers.Add(childObjects[i].gameObject.name, childObjects[i]);
        }

        // Requires an object tagged GameController that carries the game logic component.
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<WheelOfRichesLogic>();
    }

    public void StartRotating()
    {
        StartCoroutine(Rotate());
    }

    IEnumerator Rotate() // Couroutine to rotate the wheel
    {
        float speed = SpinningSpeed;
        float elapsedTime = 0.0f;

        while (elapsedTime <= 4.0f ) // Rotate the wheel without any checks
        {
            // Each step slerps part of the way toward a rotation 20 degrees further about the back
            // axis, so the spin rate grows with speed.
            Quaternion newRotation = Quaternion.AngleAxis(20.0f, Vector3.back) * transform.rotation;
            transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, speed * Time.deltaTime);
            elapsedTime += Time.deltaTime;
            // Speed falls by 2 per second with a floor of 5; from the default 15 it is about 7
            // after the four seconds.
            speed -= Time.deltaTime * 2f;
            if (speed < 5f)
            {
                speed = 5f;
            }
            yield return new WaitForFixedUpdate();
        }

        StartCoroutine(CheckFinalRotation(speed));
    }

    IEnumerator CheckFinalRotation(float speed)
    {
        Vector3 towardsNumber;
        Vector3 towardsBall = (StopPosition.position - BasePosition.position).normalized;
        float angle = 0f;
        do
        {
            towardsNumber = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
            // Angle between the base-to-number and base-to-marker directions, from 0 to 180
            // degrees.
            angle = Vector3.Angle(towardsNumber, towardsBall);

            // Angles on one side of the marker become negative and can never end the loop, so the
            // wheel only stops when the number approaches from the other side.
            if (Vector3.Cross(towardsNumber, towardsBall).y < 0f)
            {
                angle -= 360f;
            }
            Quaternion newRotation = Quaternion.AngleAxis(20.0f, Vector3.back) * transform.rotation;
            transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, speed * Time.deltaTime);
            yield return null;
        } while ((int)angle < 110f || (int)angle > 128f);

        // Reached once the truncated angle falls within 110 to 128 degrees; ToBall closes the
        // remaining gap.
        StartCoroutine(ToBall(speed, angle));
    }

    IEnumerator ToBall(float rotateSpeed, float angle)
    {
        Vector3 towardsBall = (StopPosition.position - BasePosition.position).normalized;
        Vector3 towardsNumber;
        do
        {
            // Turns toward the remaining angle each frame; since the angle is recomputed and
            // shrinks, the motion eases in.
            Quaternion newRotation = Quaternion.AngleAxis(angle, Vector3.back) * transform.rotation;
            transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, 1.5f * Time.deltaTime);
            yield return null;
            // The loop ends once the number is within 0.05 degrees of the marker; then the game
            // logic is told the wheel stopped and the number is shown.
            towardsNumber = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
            angle = Vector3.Angle(towardsNumber, towardsBall);

        } while (angle > 0.05f);

        // Check if wheel has fully stopped
        gameLogic.CheckIfWheelHasStop();

        // Show the results
        results.ShowNumber(NumberToStop, "");

        yield return null;
    }
}
