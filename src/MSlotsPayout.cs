/*
 * Writes a payout table into a child Text, one line per entry, each line starting with a count in
 * the colorPayout color.
 */
using UnityEngine;
using UnityEngine.UI;

public class MSlotsPayout : MonoBehaviour
{

    public string colorPayout;
    Text txtPayout;

    void Awake()
    {
        txtPayout = GetComponentInChildren<Text>();
    }

    public void SetPayoutDetails(int[] payouts)
    {
        
        if (txtPayout.text != "")
        {
            txtPayout.text = "";
        }

        for (int i = 0; i < payouts.Length; i++)
        {
            if (payouts[i] == -1)
            {
                break;
            }

            if (txtPayout.text != "")
            {
                txtPayout.text +="\n";
            }
            // The count is Length minus i. For payouts {500, 100, -1}, this gives the lines "3 -
            // 500" and "2 - 100", and the -1 ends the list.
            txtPayout.text += string.Format("<color={0}>{1}</color> -  {2}" , colorPayout, (payouts.Length - i), payouts[i]);
        }
    }
}
