/*
 * History panel whose labels start empty. UpdateHistory appends one string per label, separated
 * from earlier entries by a blank line, and CloseHistory asks the game logic to hide the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;   

public class SlotsHistory : MonoBehaviour
{
    public Text[] lblContents;

    private SlotGameLogic gameLogic;

    void Awake ()
    {
        for (int i = 0; i < lblContents.Length; i++)
        {
            lblContents[i].text = "";
        }
    }

    void Start ()
    {
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<SlotGameLogic>();
    }

    public void CloseHistory()
    {
        gameLogic.HideHistory();
    }

    public void UpdateHistory(List<string> content)
    {
        // content must not have more entries than lblContents, because index i is used on both.
        for (int i = 0; i < content.Count; i++)
        {
            if (!lblContents[i].text.Equals(""))
            {
                lblContents[i].text += "\n\n";
            }

            lblContents[i].text += content[i];
        }
    }
}
