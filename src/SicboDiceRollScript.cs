/*
 * Spins one die while a roll is under way, then snaps it to the face for Result. StartRolling
 * picks random spin directions and starts Roll, which after two seconds stops the spin, sets the
 * final rotation and calls CheckOnStopRotation on the game logic. Result must be set before those
 * two seconds end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SicboDiceRollScript : MonoBehaviour
{
    public int Result { get; set; }

    [Range(0f, 1f)]
    public float rollSpeed = 1f;

    private SicboBetRegionGameLogic gamelogic;

    Vector3 pan;
    Vector3 tilt;
    Quaternion initialRotation;

    bool isRolling = false;
    void Start()
    {
        gamelogic = GameObject.FindWithTag("GameController").GetComponent<SicboBetRegionGameLogic>();
        initialRotation = this.transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        if (isRolling)
        {
            // Spins at 1000 degrees per second per axis scaled by rollSpeed, so rollSpeed 0.5
            // gives 500.
            this.transform.Rotate(pan * Time.deltaTime * 1000f * rollSpeed, Space.World);
            this.transform.Rotate(tilt * Time.deltaTime * 1000f * rollSpeed, Space.World);
        }
    }

    public void StartRolling()
    {
        isRolling = true;

        // An even draw from 0 to 99 picks one direction and an odd draw the other, about half the
        // time each.
        pan = (Random.Range(0, 100) % 2 == 0) ? Vector3.right : Vector3.left;
        tilt = (Random.Range(0, 100) % 2 == 0) ? Vector3.up : Vector3.down;
        StartCoroutine(Roll());
    }

    IEnumerator Roll()
    {
        yield return new WaitForSeconds(2f);
        isRolling = false;

        // Faces 2 and 5 turn about the X axis and the others about the Y axis, e.g. Result 4 gives
        // 270 degrees about Y.
        transform.rotation = Quaternion.AngleAxis(GetDicePosition(Result), (Result.Equals(5) || Result.Equals(2)) ? Vector3.right : Vector3.up);

        gamelogic.CheckOnStopRotation();
    }

    float GetDicePosition(int res)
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
            default:
                return 0;
        }
    }
}
