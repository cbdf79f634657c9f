/*
 * Spins the inner timer wheel about its forward axis and then brings the numbered child named by
 * NumberToStop to rest on the stop direction. StartRotating launches Rotate. Rotate spins freely
 * for about three seconds and then chains CheckFinalRotation, which keeps spinning until the
 * target number falls inside an angle window. CheckFinalRotation then chains ToBall, which eases
 * the wheel onto the exact stop direction. The decaying speed is handed from phase to phase. Once
 * the wheel is aligned, the game manager is told. NumberToStop must name a child in childObjects
 * before the first phase ends, or the dictionary lookup throws.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DCTimerInnerWheelSpin : MonoBehaviour {
    public float SpinningSpeed = 15.0f;
    public Transform[] childObjects;
    public Transform BasePosition;
    public Transform StopPosition;
    public Transform NumberPositions;

    public int NumberToStop { get; set; }

    private DCGameManager gameLogic;

    /// <summary>
    /// Keyed by each child GameObject's name, so NumberToStop.ToString() has to equal one of those
    /// names exactly; two children with the same name make Add in Awake throw.
    /// </summary>
    private Dictionary<string, Transform> allNumbers;

    private void Awake()
    {
        allNumbers = new Dictionary<string, Transform>();

        for (int i = 0; i < childObjects.Length; i++)
        {
            allNumbers.Add(childObjects[i].gameObject.name, childObjects[i]);
        }

        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<DCGameManager>();
    }

    public void StartRotating()
    {
        StartCoroutine(Rotate());
    }

    IEnumerator Rotate()
    {
        float speed = SpinningSpeed;
        float elapsedTime = 0;

        while (elapsedTime <= 3.0f)
        {
            var defaultrotationAxis = Quaternion.AngleAxis(20, Vector3.forward);
            var finalempty = defaultrotationAxis * transform.rotation;

            // Each step slerps a fraction speed*deltaTime of the way toward a rotation 20 degrees
            // further on. For example, speed 15 at a 0.02 s step moves 0.3 of 20, about 6 degrees.
            transform.rotation = Quaternion.Slerp(transform.rotation, finalempty, speed * Time.deltaTime);

            elapsedTime += Time.deltaTime;
            // Speed falls by 2 per second with a floor of 5, so starting from 15 it is about 9
            // when the three seconds end.
            speed -= Time.deltaTime * 2;

            if(speed < 5)
            {
                speed = 5;
            }

            yield return new WaitForFixedUpdate();
        }

        StartCoroutine(CheckFinalRotation(speed));
    }

    IEnumerator CheckFinalRotation(float speed)
    {
        Vector3 wheelNumberTowardsBase = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
        Vector3 wheelNumberTowardsStop = (StopPosition.position - BasePosition.position).normalized;

        float angle = Vector3.Angle(wheelNumberTowardsBase, wheelNumberTowardsStop);

        do
        {
            wheelNumberTowardsBase = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
            angle = Vector3.Angle(wheelNumberTowardsBase, wheelNumberTowardsStop);

            Vector3 cross = Vector3.Cross(wheelNumberTowardsBase, wheelNumberTowardsStop);

            // Angle is always 0 to 180, so subtracting 360 makes it negative and keeps the loop
            // below going. The wheel can only stop while cross.y is non-negative, which means from
            // one side of the stop direction.
            int dir = (cross.y < 0 ? -1 : 1);

            if (dir < 0)
            {
                angle -= 360;
            }

            var defaultrotationAxis = Quaternion.AngleAxis(20, Vector3.forward);
            var finalempty = defaultrotationAxis * transform.rotation;

            transform.rotation = Quaternion.Slerp(transform.rotation, finalempty, speed * Time.deltaTime);

            yield return null;
        }
        while ((int)angle < 110 || (int)angle > 128);

        StartCoroutine(ToBall(speed, angle));
    }

    IEnumerator ToBall(float rotateSpeed, float angle)
    {
        Vector3 wheelNumberTowardsStop = (StopPosition.position - BasePosition.position).normalized;

        Vector3 wheelNumberTowardsBase;

        do
        {
            // Each frame aims at a rotation the remaining angle further on and lerps 2*deltaTime
            // of the way there, so the steps shrink as the number nears the stop direction; the
            // loop ends at 0.05 degrees or less.
            var defaultrotationAxis = Quaternion.AngleAxis(angle, Vector3.forward);
            var finalempty = defaultrotationAxis * transform.rotation;

            transform.rotation = Quaternion.Lerp(transform.rotation, finalempty, 2 * Time.deltaTime);

            yield return null;

            wheelNumberTowardsBase = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
            angle = Vector3.Angle(wheelNumberTowardsBase, wheelNumberTowardsStop);
        }
        while (angle > 0.05f);

        // Runs only after alignment, so the manager sees the final resting rotation.
        gameLogic.CheckIfWheelHasStop();

        yield return null;
    }
}
