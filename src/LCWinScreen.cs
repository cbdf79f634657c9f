/*
 * Fills the win screen labels from a total win string and an integer bonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class LCWinScreen : MonoBehaviour
{
    [SerializeField] Text m_winAmountLabel;
    [SerializeField] Text m_bonusLabel;
    [SerializeField] Text m_gameWinAmountLabel;
    [SerializeField] Text m_bonusWinLabel;

    public void SetWinAmount(string winAmt, string bonus,int totBonus)
    {
        if (m_winAmountLabel != null)
        {
            m_winAmountLabel.text = "Total Win: " + winAmt;
        }

        if (m_bonusLabel != null)
        {
            var winAmtTotal = double.Parse(winAmt, System.Globalization.CultureInfo.InvariantCulture);
            m_bonusLabel.text = bonus;
            // winAmt is parsed with the invariant culture, so "12.50" with totBonus 5 gives a game
            // win of 7.5. The game win and bonus win labels are written whenever m_bonusLabel is
            // set.
            m_gameWinAmountLabel.text = "Game Win: " + (winAmtTotal - totBonus).ToString() ;
            m_bonusWinLabel.text = "Bonus Win: " + totBonus.ToString();
        }
    }
}
