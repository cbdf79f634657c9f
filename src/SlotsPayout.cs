/*
 * Shows one symbol's payout values as lines of text in a child Text component found at Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotsPayout : MonoBehaviour
{
    public string colorPayout;

    private Text txtPayout;

    private void Awake ()
    {
        txtPayout = GetComponentInChildren<Text>();
    }

	public void SetPayoutDetails(int[] payouts)
    {
        if (txtPayout.text != "")
        {
            txtPayout.text = "";
        }

        // Reads from the end back to the first -1 it meets. For example, [5, -1, 10, 20] shows 20,
        // then 10, and drops 5.
        for (int i = payouts.Length - 1; i >= 0; i--)
        {
            if (payouts[i] == -1)
            {
                break;              
            }
            else
            {
                if (txtPayout.text != "")
                {
                    txtPayout.text += "\n";
                }

                txtPayout.text += payouts[i].ToString();
            }                   
        }
    }
}
