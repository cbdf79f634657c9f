/*
 * Fills the win labels: the total whenever its label is set, and, when the bonus label is set, the
 * bonus text plus the total split into game win and bonus win.
 */
using UnityEngine;
using UnityEngine.UI;

public class JQKWinScreen : MonoBehaviour
{
    [SerializeField] Text m_winAmountLabel;
    [SerializeField] Text m_bonusLabel;
    [SerializeField] Text m_gameWinAmountLabel;
    [SerializeField] Text m_bonusWinLabel;

    // Set Winning amount
    public void SetWinAmount(string winAmt, string bonus, int totBonus)
    {
        if (m_winAmountLabel != null)
        {
            m_winAmountLabel.text = "Total Win: " + winAmt;
        }

        if (m_bonusLabel != null)
        {
            // The invariant culture means a dot is the decimal separator; winAmt "150" with
            // totBonus 50 shows Game Win: 100.
            double a = double.Parse(winAmt, System.Globalization.CultureInfo.InvariantCulture);
            m_bonusLabel.text = bonus;
            m_gameWinAmountLabel.text = "Game Win: " + (a - totBonus).ToString();
            m_bonusWinLabel.text = "Bonus Win: " + totBonus.ToString();
        }
    }
}
