/*
 * Writes the total win and, when the bonus label is assigned, splits that total into a game part
 * and a bonus part.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleChanceWinScreen : MonoBehaviour
{

		[SerializeField]
		private Text m_winAmountLabel;
		[SerializeField]
		private Text m_bonusLabel;
		[SerializeField]
		private Text m_gameWinAmountLabel;
		[SerializeField]
		private Text m_bonusWinLabel;

		public  void SetWinAmount (string winAmt ,string bonus,int totBonus)
		{
				if (m_winAmountLabel != null) {								//Display total win
						m_winAmountLabel.text = "Total Win: " + winAmt;
				}
				if (m_bonusLabel != null) {
						// Parsing with the invariant culture reads "150.5" as 150.5 in any locale,
						// so with totBonus 50 the label shows "Game Win: 100.5".
						double total = double.Parse (winAmt, System.Globalization.CultureInfo.InvariantCulture);									//Show Bonus Game Total win Amount
						m_bonusLabel.text = bonus;
						m_gameWinAmountLabel.text = "Game Win: " + (total - totBonus);
						m_bonusWinLabel.text = "Bonus Win: " + totBonus;
				}
		}
}
