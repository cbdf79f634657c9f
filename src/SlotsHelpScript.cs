/*
 * Help window that fills payout panels and closes itself through the game logic found by the
 * GameController tag. SetPayoutDetails fills the first ten panels and SetPayoutDetailsNS the first
 * eleven; each array goes to the panel at the same position.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlotsHelpScript : MonoBehaviour
{ 
    public SlotsPayout[] payouts;
    public Dictionary<int, int[]> dictPayouts;

    private SlotGameLogic slotLogic;

    void Start ()
    {
        slotLogic = GameObject.FindWithTag("GameController").GetComponent<SlotGameLogic>();
    }

    public void BackHome()
    {
        slotLogic.ShowHelpWindow(false);
    }

    /// <summary>
    /// payouts must hold at least ten entries. The array passed as v3 fills payouts[3], and each
    /// panel reads its array from the end until it meets a -1.
    /// </summary>
    public void SetPayoutDetails(int[] v0, int[] v1, int[] v2, int[] v3, int[] v4, int[] v5, int[] v6, int[] v7, int[] v8, int[] v9)
    {
        Debug.Log(payouts[0]);
        payouts[0].SetPayoutDetails(v0);
        payouts[1].SetPayoutDetails(v1);
        payouts[2].SetPayoutDetails(v2);
        payouts[3].SetPayoutDetails(v3);
        payouts[4].SetPayoutDetails(v4);
        payouts[5].SetPayoutDetails(v5);
        payouts[6].SetPayoutDetails(v6);
        payouts[7].SetPayoutDetails(v7);
        payouts[8].SetPayoutDetails(v8);
        payouts[9].SetPayoutDetails(v9);
    }

    /// <summary>
    /// Same mapping with an eleventh array, so payouts needs at least eleven panels here.
    /// </summary>
    public void SetPayoutDetailsNS(int[] v0, int[] v1, int[] v2, int[] v3, int[] v4, int[] v5, int[] v6, int[] v7, int[] v8, int[] v9, int[] v10)
    {
        Debug.Log(payouts[0]);
        payouts[0].SetPayoutDetails(v0);
        payouts[1].SetPayoutDetails(v1);
        payouts[2].SetPayoutDetails(v2);
        payouts[3].SetPayoutDetails(v3);
        payouts[4].SetPayoutDetails(v4);
        payouts[5].SetPayoutDetails(v5);
        payouts[6].SetPayoutDetails(v6);
        payouts[7].SetPayoutDetails(v7);
        payouts[8].SetPayoutDetails(v8);
        payouts[9].SetPayoutDetails(v9);
        payouts[10].SetPayoutDetails(v10);
        Debug.Log("calling setpayoutdetails no");
    }
}
