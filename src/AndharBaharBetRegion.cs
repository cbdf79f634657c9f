/*
 * Handles a click on a bet spot: registers the region with the game manager, takes the manager's
 * current chip amount and computes the play total shown in the UI. In rebet mode the chip is added
 * to the stored previous total; otherwise the manager's total label is parsed.
 */
using System;
using UnityEngine;

public class AndharBaharBetRegion : MonoBehaviour, IBetRegion
{
    public double betAmt;
    public BetPos BetPos = BetPos.Bahar;
    public BetType BetType = BetType.None;
    private int prevAmt;
    /// <summary>
    /// Keeps its value between clicks, so a rebet sum over maxTotBet leaves the earlier total in
    /// place.
    /// </summary>
    private int finalPlayAmt;

    public double getTotalBetAmount()
    {
        throw new NotImplementedException();
    }

    public void OnClick()
    {
        AndharBaharGameManager.Instance.AddSFSBetObject(this);
        Debug.Log("I clicked");

        SetBetAmt();
        UiManager.Instance.SetWinAmount("");
        UiManager.Instance.EnableDisableBtn(false, Buttons.Rebet);
        AndharBaharGameManager.Instance.handPlayed = true;
    }

    void SetBetAmt()
    {
        betAmt = AndharBaharGameManager.Instance.BetAmt;

        //para ung nung nagdodouble sa range clicking..
        if (AndharBaharGameManager.Instance.previousTotalBetLabel != null)
            int.TryParse(AndharBaharGameManager.Instance.previousTotalBetLabel, out prevAmt);

        if (AndharBaharGameManager.Instance.BisRebet)
        {
            int.TryParse(AndharBaharGameManager.Instance.previousTotalBetLabel, out int prevBetAmt);
            // The cast drops any fraction; a previous total of 300 plus a 50 chip gives 350, which
            // is saved only if it is within maxTotBet.
            prevBetAmt += (int)betAmt;
            if (prevBetAmt <= AndharBaharGameManager.Instance.maxTotBet)
            {
                AndharBaharGameManager.Instance.previousTotalBetLabel = prevBetAmt.ToString();
                AndharBaharGameManager.Instance.prevBetTotal = prevBetAmt;
                int.TryParse(AndharBaharGameManager.Instance.previousTotalBetLabel, out finalPlayAmt);
            }
        }
        else
        {
            //para lang sa normal bet na hindi nag-double ung previousTotalBetLabel
            int.TryParse(AndharBaharGameManager.Instance.totalBetLabel, out finalPlayAmt);
        }

        // Play amount and balance are refreshed only within maxTotBet; otherwise the UI keeps its
        // earlier values.
        if (finalPlayAmt <= AndharBaharGameManager.Instance.maxTotBet)
        {
            UiManager.Instance.SetPlayAmout(finalPlayAmt.ToString());
            UiManager.Instance.SetBalance(AndharBaharGameManager.Instance.dBalance, AndharBaharGameManager.Instance.double_dBalance, AndharBaharGameManager.Instance.fractdBalance);
        }
    }
}
