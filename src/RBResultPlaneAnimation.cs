/*
 * Drives the result reels. boolArray is refreshed with each RBSlotScript's stopped state. Only
 * when every slot has stopped does a spin begin, with slot 0 getting the rashi sprite and slot 1
 * the birthday result text from RBGameLogic. charDict is static and is recreated empty on every
 * Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RBResultPlaneAnimation : MonoBehaviour
{
    public RBSlotScript[] Slot;
    private bool[] boolArray;
    private RBGameLogic gameLogic;
    public static Dictionary<string, Color> charDict;

    void Awake()
    {
        charDict = new Dictionary<string, Color>();
    }

    void Start()
    {
        // boolArray must match Slot in length. It is sized here, so PlayButton relies on Start
        // having already run.
        boolArray = new bool[Slot.Length];
        InitSlotGravity();

        gameLogic = (RBGameLogic) FindObjectOfType(typeof(RBGameLogic));
    }

    public void PlayButton()
    {
        // The states are refreshed just before the check, so the decision uses each slot's current
        // state.
        InitSlotGravity();

        if (isSlotPlayable())
        {
            Play();
        }
    }

    /// <summary>
    /// Returns false at the first slot still moving; an empty Slot array gives true.
    /// </summary>
    private bool isSlotPlayable()
    {
        foreach (bool value in boolArray)
        {
            if (!value)
                return false;
        }

        return true;
    }

    public void stopBonusImageAnim()
    {
        // Needs Slot to have at least six entries.
        Slot[5].StopAnimatingBonusSlot();
    }

    private void ResetAllSlots()
    {
        for (int i = 0; i < Slot.Length; i++)
        {
            Slot[i].ResetSlot();
        }
    }

    private void InitSlotGravity()
    {
        for (int i = 0; i < Slot.Length; i++)
        {
            boolArray[i] = Slot[i].SlotGravity();
        }
    }

    private void Play()
    {
        for (int i = 0; i < Slot.Length; i++)
        {
            // Only indices 0 and 1 get a target and start spinning; any other slot just prints a
            // message.
            switch (i)
            {
                case 0:
                    Slot[i].SetTarget(null,gameLogic.GetRashiImage());
                    break;
                case 1:
                    Slot[i].SetTarget(gameLogic.BirthdayResult.ToString(), null);
                    break;
                default:
                    print("Inside ResultPlanScript and its not working");
                    break;
            }
        }
    }
}
