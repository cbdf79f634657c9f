/*
 * Shows game history as text spread over several label columns, which are emptied on Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameHistory : MonoBehaviour
{
    public Text[] lblContents;

    void Awake()
    {
        for (int i = 0; i < lblContents.Length; ++i)
        {
            lblContents[i].text = "";
        }
    }

    public void UpdateHistory(List<string> content)
    {
        // Entry i is appended, with a newline, to label i, so the text keeps growing after Awake.
        // A list longer than lblContents throws an index-out-of-range exception.
        for (int i = 0; i < content.Count; ++i)
        {
            lblContents[i].text += content[i];
            lblContents[i].text += "\n";
        }
    }
}
