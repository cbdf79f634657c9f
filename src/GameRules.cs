/*
 * Fills the payout labels of the rules panel. Awake collects the Text on SicboUiElement children
 * in the SicBo scenes and on UiElement children elsewhere, then sorts them by object name so each
 * index matches the payouts list. UpdatePayoutDetails writes ten times each payout with two
 * decimals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameRules : MonoBehaviour
{
    public Transform payoutDetails;

    private Text[] lblPayouts;

    void Awake()
	{
        if (payoutDetails != null)
        {
            if (Application.loadedLevelName.Equals("SicBo") || Application.loadedLevelName.Trim().Equals("SicBoTimer"))
            {
                SicboUiElement[] uiElements = payoutDetails.GetComponentsInChildren<SicboUiElement>();
                lblPayouts = uiElements.Select(item => item.GetComponent<Text>()).ToArray();
            }
            else
            {
                UiElement[] uiElements = payoutDetails.GetComponentsInChildren<UiElement>();
                lblPayouts = uiElements.Select(item => item.GetComponent<Text>()).ToArray();
            }
            // Names are compared as strings, so "Lbl10" sorts before "Lbl2"; the payout list order
            // has to follow that ordering.
            Array.Sort(lblPayouts, (Text lbl1, Text lbl2) =>
            {
                return lbl1.name.CompareTo(lbl2.name);
            });
        }
    }

    public void UpdatePayoutDetails(List<double> payouts)
    {
        for (int i = 0; i < payouts.Count; ++i)
        {
            try
            {
                // A payout of 3.5 is shown as "35.00". Any exception, such as more payouts than
                // labels, is logged and the loop moves on to the next entry.
                lblPayouts[i].text = (10 * payouts[i]).ToString("F2");
            }
            catch (Exception e)
            {
                Debug.Log("exception coming " + e.Message);
            }
        }
    }
}
