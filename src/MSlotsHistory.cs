using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// This script manage open and close in result
/// </summary>

public class MSlotsHistory : MonoBehaviour
{
    public Text[] lblContents;

    private MSlotGameLogic gameLogic;

    /// <summary>
    /// Starting empty lets UpdateHistory tell whether a separator is needed before appending.
    /// </summary>
    void Awake()
    {
        // Make all contents emty, we'll fill them at realtime
        for (int i = 0; i < lblContents.Length; i++)
        {
            lblContents[i].text = "";
        }
    }

    void Start()
    {
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<MSlotGameLogic>();
    }

    public void CloseHistory()
    {
        gameLogic.HideHistory();
    }

    /// <summary>
    /// Each entry is appended to the label with the same index, after a blank line if that label
    /// already has text. content must not have more items than lblContents.
    /// </summary>
    public void UpdateHistory(List<string> content)
    {
      
        for (int i = 0; i < content.Count; i++)
        {
            if (lblContents[i].text != "")
            {
                lblContents[i].text +="\n\n";
            }
            lblContents[i].text += content[i];
        }
    }
}
