/*
 * Shows one past round's result and its bonus multiplier in a history row. It can also copy the
 * result from another row so that entries can be shifted along.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LCHistoryResult : MonoBehaviour
{
    public Text textResult;
    public Text textBonusResult;
    public Image background;

    private void Awake()
    {
        // Falls back to the first child Text and to this object's own Image when none is assigned
        // in the Inspector.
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
        // The bonus is shown with a trailing "X", for example "5" becomes "5X".
        textBonusResult.text = bonusResult + "X";
        textBonusResult.gameObject.SetActive(true);
        background.gameObject.SetActive(true);
    }

    public void SetResult(LCHistoryResult prevResult)
    {
        textResult.text = prevResult.textResult.text;
        // Takes the trailing "X" off the other row's bonus; for example "5X" becomes "5". The
        // stripped value is written back onto that row before "X" is added again here.
        string bonus = prevResult.textBonusResult.text.Remove(prevResult.textBonusResult.text.Length - 1, 1);
        if (prevResult.textBonusResult.gameObject.activeSelf)
        {
            prevResult.textBonusResult.text = bonus;
            textBonusResult.text = prevResult.textBonusResult.text + "X";
            textBonusResult.gameObject.SetActive(true);
        }
        

        Debug.Log("set result called " + prevResult.textResult.text);
    }
}
