/*
 * Fills the win-screen labels: a total-win line always, and, when the bonus label is assigned, the
 * bonus text plus a game win computed as the total minus the bonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class RWWinScreen : MonoBehaviour
{
    [SerializeField]
    Text m_winAmountLabel;
    [SerializeField]
    Text m_bonusLabel;
    [SerializeField]
    Text m_gameWinAmountLabel;
    [SerializeField]
    Text m_bonusWinLabel;

    public void SetWinAmount(string winAmt, string bonus, int totBonus)
    {
        if (m_winAmountLabel != null)
        {
            m_winAmountLabel.text = "Total Win: " + winAmt;
        }

        // The game-win and bonus-win labels are written whenever the bonus label is assigned, so
        // they need to be assigned as well.
        if (m_bonusLabel != null)
        {
            // winAmt has to parse as an invariant-culture number or this throws. For example,
            // "150.5" with totBonus 50 gives "Game Win: 100.5".
            double amt = double.Parse(winAmt, System.Globalization.CultureInfo.InvariantCulture);
            m_bonusLabel.text = bonus;
            m_gameWinAmountLabel.text = "Game Win: " + (amt - totBonus).ToString();
            m_bonusWinLabel.text = "Bonus Win: " + totBonus.ToString();
        }
    }
}
