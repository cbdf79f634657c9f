/*
 * Spins the outer timer wheel about the back axis, the opposite direction to
 * DCTimerInnerWheelSpin, with a looping spin sound. It then lands the child named by NumberToStop
 * on the stop direction. StartRotating starts Rotate, which spins for about three seconds with
 * decaying speed. Rotate then chains CheckFinalRotation, which keeps spinning until the target
 * number sits 110 to 128 degrees from the stop direction on the non-negative cross.y side.
 * CheckFinalRotation then chains ToBall, which closes the remaining angle with shrinking lerp
 * steps and notifies the game manager. The AudioSource on this object is used throughout, and
 * NumberToStop must match a child name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DCTimerWheelSpin : MonoBehaviour {
    public float SpinningSpeed = 15.0f;
    public Transform[] childObjects;
    public Transform BasePosition;
    public Transform StopPosition;
    public Transform NumberPositions;

    public int NumberToStop { get; set; }

    private DCGameManager gameLogic;

    /// <summary>
    /// Child name to Transform. Lookups use NumberToStop.ToString(), and duplicate names make Awake
    /// throw.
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
        // Each spin swaps in the manager's spin clip and restarts it from the beginning.
        GetComponent<AudioSource>().clip = gameLogic.SpinSounds;
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = true;

        float speed = SpinningSpeed;
        float elapsedTime = 0;

        while (elapsedTime <= 3.0f)
        {
            var defaultrotationAxis = Quaternion.AngleAxis(20, Vector3.back);
            var finalempty = defaultrotationAxis * transform.rotation;

            // Step size is speed*deltaTime of a 20 degree turn. For example, speed 15 at 0.02 s
            // gives about 6 degrees.
            transform.rotation = Quaternion.Slerp(transform.rotation, finalempty, speed * Time.deltaTime);

            elapsedTime += Time.deltaTime;
            // Decays 2 per second and is clamped at 5, so it is about 9 after three seconds and
            // stays at 5 or more in the later phases.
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

            int dir = (cross.y < 0 ? -1 : 1);

            // A negative cross.y pushes the angle to between -360 and -180, which can never
            // satisfy the exit window.
            if (dir < 0)
            {
                angle -= 360;
            }

            var defaultrotationAxis = Quaternion.AngleAxis(20, Vector3.back);
            var finalempty = defaultrotationAxis * transform.rotation;

            transform.rotation = Quaternion.Slerp(transform.rotation, finalempty, speed * Time.deltaTime);

            yield return null;
        }
        while ((int)angle < 110 || (int)angle > 128);

        // With looping off, the clip plays to the end of its current pass and stops while the
        // wheel settles.
        GetComponent<AudioSource>().loop = false;
        StartCoroutine(ToBall(speed, angle));
    }

    IEnumerator ToBall(float rotateSpeed, float angle)
    {
        Vector3 wheelNumberTowardsStop = (StopPosition.position - BasePosition.position).normalized;

        Vector3 wheelNumberTowardsBase;

        do
        {
            // Rotates toward the remaining angle, which is re-measured each frame after the yield,
            // so the wheel converges rather than overshooting by a fixed amount.
            var defaultrotationAxis = Quaternion.AngleAxis(angle, Vector3.back);
            var finalempty = defaultrotationAxis * transform.rotation;

            transform.rotation = Quaternion.Lerp(transform.rotation, finalempty, 2 * Time.deltaTime);

            yield return null;

            wheelNumberTowardsBase = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
            angle = Vector3.Angle(wheelNumberTowardsBase, wheelNumberTowardsStop);
        }
        while (angle > 0.05f);

        // Fired once the target is within 0.05 degrees of the stop direction.
        gameLogic.CheckIfWheelHasStop();

        yield return null;
    }
}
