/*
 * Displays one history entry's result and optional bonus label, either from given strings or by
 * copying another entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class RWHistoryResult : MonoBehaviour
{
    public Text textResult;
    public Text textBonusResult;
    public Image background = null;

    void Awake()
    {
        if(!textResult)
        {
            // GetComponentInChildren also searches this object itself. textBonusResult has no such
            // fallback, so it must be assigned.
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
        // "N" means no bonus and hides the label; any other string shows the label along with the
        // background's object.
        if (bonusResult.Equals("N"))
        {
            textBonusResult.gameObject.SetActive(false);
        }
        else
        {
            textBonusResult.text = bonusResult;
            textBonusResult.gameObject.SetActive(true);
            background.gameObject.SetActive(true);
        }
    }

    public void SetResult(RWHistoryResult prevResult)
    {
        textResult.text = prevResult.textResult.text;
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
