/*
 * Displays one history entry: a result text and a bonus label that is hidden when the bonus is
 * "N". It can also copy the text and the bonus visibility from another entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class JQKHistoryResult : MonoBehaviour
{
    public Text textResult;

    public Text textBonusResult;

    public Image bonusTextBg;

    public Image background;
    // Start is called before the first frame update
    void Awake()
    {
        // Falls back to the first child Text and to its own Image when these are not assigned in
        // the Inspector; textBonusResult and bonusTextBg have no fallback and must be assigned.
        if(!textResult)
        {
            textResult = GetComponentInChildren<Text>();
        }
        if(!background)
        {
            background = GetComponent<Image>();
        }
    }

    public void SetResult(string result, string bonusResult, Color bgColor)
    {

        textResult.text = result;

        // "N" is the no-bonus marker; any other string, including an empty one, shows the label
        // and its background.
        if (bonusResult.Equals("N"))
        {
            bonusTextBg.gameObject.SetActive(false);
            textBonusResult.gameObject.SetActive(false);
        }
        else
        {
            textBonusResult.text = bonusResult;
            bonusTextBg.gameObject.SetActive(true);
            textBonusResult.gameObject.SetActive(true);
            this.background.gameObject.SetActive(true);
        }

    }

    public void SetResult(JQKHistoryResult prevResult)
    {
        textResult.text = prevResult.textResult.text;
        // The bonus visibility is copied from whether the other entry's label is active, not from
        // its text.
        if (prevResult.textBonusResult.gameObject.activeSelf)
        {
            textBonusResult.text = prevResult.textBonusResult.text;
            bonusTextBg.gameObject.SetActive(true);
            textBonusResult.gameObject.SetActive(true);
        }
        else
        {
            this.bonusTextBg.gameObject.SetActive(false);
            this.textBonusResult.gameObject.SetActive(false);
        }
    }
}
