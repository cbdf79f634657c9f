/*
 * Holds one history entry's display: result text, optional bonus text and a background colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCHistoryResult : MonoBehaviour {

    public Text textResult;
    public Text textBonusResult;
    public Image background;
    // Use this for initialization
    void Awake () {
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
        background.color = bgColor;

        // The bonus value "N" hides the bonus label; any other string is shown.
        if(bonusResult.Equals("N"))
        {
            textBonusResult.gameObject.SetActive(false);
        }
        else
        {
            textBonusResult.text = bonusResult;
            textBonusResult.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Copies the displayed text, colour and bonus visibility from another entry, so one row can
    /// take over another row's contents.
    /// </summary>
    public void SetResult(SCHistoryResult prevResult)
    {
        textResult.text = prevResult.textResult.text;
        background.color = prevResult.background.color;

        if (prevResult.textBonusResult.gameObject.activeSelf)
        {
            textBonusResult.text = prevResult.textBonusResult.text;
            textBonusResult.gameObject.SetActive(true);
        }
        else
        {
            textBonusResult.gameObject.SetActive(false);
        }
    }
}
