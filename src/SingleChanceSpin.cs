using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SingleChanceSpin : MonoBehaviour
{
    public float SpinningSpeed = 15.0f;   // Speed of the rotating wheel (higher = faster spin).
    public float m_stopDuration;       // Duration of spinning animation.
    public Transform[] childObjects;      // Array of child transforms in the plate (used to detect number).
    public Transform BasePosition;        // Base position (center of the wheel).
    public Transform StopPosition;        // Target position where the ball stops.
    public Transform NumberPositions;     // Parent of the number positions.

    // Animation images (for bonus animation when result is intense).
    [SerializeField] Sprite[] bonusImgs;
    [SerializeField] Sprite[] normalImgs;

    public SingleChanceResults results; // Reference to the result handler script.

    private SingleChanceGameManager gameLogic;     // Reference to GameLogic.
    public int NumberToStop { get; set; }         // Which number the ball should land on.
    private Dictionary<string, Transform> allNumbers; // Dictionary mapping number name → Transform.

    void Awake()
    {
        // Initialize dictionary with all child objects, keyed by their names.
        allNumbers = new Dictionary<string, Transform>();
        for (int a = 0; a < childObjects.Length; a++)
        {
            // Add throws if two children share a name, so each number object needs a unique name.
            allNumbers.Add(childObjects[a].gameObject.name, childObjects[a]);
        }
        // Find the game logic handler.
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<SingleChanceGameManager>();
    }

    // Start the roulette spin animation.
    public void StartRotating()
    {
        StartCoroutine(Rotate());
    }
     
    // Rotate coroutine — spins wheel for m_stopDuration seconds, gradually slowing down.
    private IEnumerator Rotate()
    {
        float speed = SpinningSpeed;
        float elapsedTime = 0f;

        while (elapsedTime <= m_stopDuration)
        {
            // Each frame slerps a fraction of a 20 degree step, so turn rate scales with speed and
            // frame time.
            Quaternion targetRotation = Quaternion.AngleAxis(20f, Vector3.back) * transform.rotation;
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, speed * Time.deltaTime);
            elapsedTime += Time.deltaTime;
            // Speed drops by one unit per second but never below 5, keeping the wheel moving into
            // the final phases.
            if (speed > 5) { speed -= Time.deltaTime * 1f; } // Slowly reduce speed until stop.
            // Rotation and elapsed time use Time.deltaTime while waiting on the physics step, so
            // progress per wait depends on frame timing.
            yield return new WaitForFixedUpdate();           // Wait for next physics update.
        }
        gameLogic.StopUpdatingBonus();
        StartCoroutine(CheckFinalRotation(speed)); // Start final check to see if the correct number lands at StopPosition.
    }

    // CheckFinalRotation coroutine — makes sure that the correct number lands at StopPosition.
    private IEnumerator CheckFinalRotation(float speed)
    {
            // Calculate the direction from the base to the target number and to the StopPosition.
            Vector3 dirInNumber = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
            Vector3 towardsBall = (StopPosition.position - BasePosition.position).normalized;
            float angle = Vector3.Angle(dirInNumber, towardsBall);

        do
        {
            // Recalculate direction to the target number (numbers keep rotating).
            dirInNumber = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
            angle = Vector3.Angle(dirInNumber, towardsBall);

            // Cross product sign tells which side of the ball the number sits; negative side maps
            // the angle below zero so only one side passes the window.
            float sign = Mathf.Sign(Vector3.Cross(dirInNumber, towardsBall).y); // Determine if turning left or right.
            if (sign < 0) { angle -= 360f; }

            // Slowly rotate the wheel a little more.
            Quaternion targetRotation = Quaternion.AngleAxis(20f, Vector3.back) * transform.rotation;
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, speed * Time.deltaTime);

            yield return null;
        } while ((int)angle<110 || (int)angle>128);

       
            
        // Both coroutines start together; the icon swap runs on a fixed delay, independent of when
        // the wheel settles.
        StartCoroutine(ToBall(speed, angle));    // After the correct angle is near, continue to ball.
        StartCoroutine(ToMultiplier());
        
    }

    // This function rotates the wheel a little more until the number is exactly under the ball.
    private IEnumerator ToBall(float rotateSpeed, float angle)
    {
        // Recalculate direction to the target number once more for final correction.
        Vector3 towardsBall = (StopPosition.position - BasePosition.position).normalized;
        Vector3 dirInNumber;

        do
        {
            // Uses the remaining angle as the step, so the correction shrinks as the number
            // approaches the ball.
            Quaternion targetRotation = Quaternion.AngleAxis(angle, Vector3.back) * transform.rotation;

            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 1.5f * Time.deltaTime); // Smoothly adjust rotation.

            // Angle is measured after the frame so the check sees the applied rotation.
            yield return null; // wait until transform.rotation finalized.
                
            // Recalculate direction to the target number. 
            dirInNumber = (allNumbers[NumberToStop.ToString()].position - BasePosition.position).normalized;
            angle = Vector3.Angle(dirInNumber, towardsBall);

        } while (angle > 0.05f); // Continue until the number is perfectly under the ball.


        
        // Called only after the number is aligned under the ball.
        gameLogic.CheckIfWheelHasStop(); // Notify game logic that spin is complete.

        // Blinking effect of the winning number at the H section
        gameLogic.cursor.StartBlinkEffect();
        yield return null;
        
    }

    private IEnumerator ToMultiplier()
    {
        yield return new WaitForSeconds(1.2f);

        gameLogic.ballRollingAnimation.enabled = false;
        yield return null;

        // Positive bonus index shows a bonus icon; 1 and 2 map to bonusImgs 0 and 1, other values
        // keep the current sprite.
        if (gameLogic.m_indexBonusResult > 0)
        {
            switch (gameLogic.m_indexBonusResult) // Update ball icon based on multiplier
            {
                case 1:

                    gameLogic.ballRollingAnimation.GetComponent<Image>().sprite = bonusImgs[0];
                    break;
                case 2:
                  
                    gameLogic.ballRollingAnimation.GetComponent<Image>().sprite = bonusImgs[1];
                    break;
            }
            yield break;
        }

        // Integer Range excludes the max, giving 0 or 1, so normalImgs needs at least two sprites.
        int randomIndex = Random.Range(0, 2);
        gameLogic.ballRollingAnimation.GetComponent<Image>().sprite = normalImgs[randomIndex];
    }
}
