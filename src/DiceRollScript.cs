/*
 * Spins a die for two seconds, then snaps it to the face for Result and tells the game logic it
 * has stopped. StartRolling picks random spin directions and starts the Roll coroutine, Update
 * rotates the die each frame while isRolling is set, and Roll ends the spin and sets the final
 * rotation. Result must be set before the two seconds pass, because Roll reads it only then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DiceRollScript : MonoBehaviour
{
    public int Result { get; set; }

    private BetRegionGameLogic gamelogic;

    private Vector3 pan;
    private Vector3 tilt;

    private Quaternion initialRotation;

    bool isRolling;
    [Range(0, 1f)]
    public float rollSpeed = 1;

    private void Start()
    {
        // Requires an object tagged GameController that carries BetRegionGameLogic.
        gamelogic = GameObject.FindWithTag("GameController").GetComponent<BetRegionGameLogic>();
        initialRotation = transform.rotation;
    }

    private void Update()
    {
        if (isRolling)
        {
            // Each axis turns at 1000 degrees per second scaled by rollSpeed, so 0.5 gives 500
            // degrees per second.
            transform.Rotate(pan * Time.deltaTime * 1000f * rollSpeed);
            transform.Rotate(tilt * Time.deltaTime * 1000f * rollSpeed);
        }
    }

    public void StartRolling()
    {
        isRolling = true;

        // Range with ints excludes 100, so 50 even and 50 odd values give each direction an equal
        // chance.
        pan = UnityEngine.Random.Range(0, 100) % 2 == 0 ? Vector3.right : Vector3.left;
        tilt = UnityEngine.Random.Range(0, 100) % 2 == 0 ? Vector3.up : Vector3.down;

        StartCoroutine(Roll());
    }

    IEnumerator Roll()
    {
        yield return new WaitForSeconds(2);
        isRolling = false;

        // Results 2 and 5 turn about the X axis and the others about Y. For example, 4 gives 270
        // degrees about Y. Values outside 1 to 6 give 0 about Y, the same as 6.
        transform.rotation = Quaternion.AngleAxis(GetDicePosition(Result), (Result.Equals(5) || Result.Equals(2)) ? Vector3.right : Vector3.up);

        gamelogic.CheckOnStopRotation();
    }

    private float GetDicePosition(int res)
    {
        switch (res)
        {
            case 1:
                return 180;
            case 2:
                return 90;
            case 3:
                return 90;
            case 4:
                return 270;
            case 5:
                return 270;
            case 6:
                return 0;
        }
        return 0f;
    }
}
