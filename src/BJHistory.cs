/*
 * Shows history text in a fixed set of labels and forwards closing to the game controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BJHistory : MonoBehaviour {
    public Text[] lblContents;

    private BJGameLogic gameLogic;
    private string[] contents;

    private void Awake() {
        for (int i = 0; i < lblContents.Length; i++) {
            lblContents[i].text = "";
        }
    }

    void Start() {
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<BJGameLogic>();

    }

    public void CloseHistory() {
        gameLogic.HideHistory();
    }

    /// <summary>
    /// Entry i is appended to label i, after a blank line if the label already has text; more
    /// entries than labels throws IndexOutOfRangeException.
    /// </summary>
    public void UpdateHistory(List<string> content) {
        for (int i = 0; i < content.Count; i++) {
            if (!lblContents[i].text.Equals("")) {
                lblContents[i].text += "\n\n";
            }

            lblContents[i].text += content[i];
        }
    }
}
