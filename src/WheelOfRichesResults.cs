/*
 * Shows the winning wheel number as a coloured result label, a marker animation placed on that
 * number's board cell, and a sound chosen by the cell's name. Start pairs each board cell with its
 * bet-region data and loads the clips keyed by name. ClearBet removes every marker and the label
 * before the next round.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WheelOfRichesResults : MonoBehaviour
{
    public Transform resultsAnim;
    public Transform[] allNumbers;
    public AudioClip[] allAudioClips;
    public WheelOfRichesBetRegion[] allBetsInfo;
    public Text resultsLabel;

    private List<Transform> allResults;
    private Dictionary<string, AudioClip> allClips;

    void Start()
    {
        // Rebuilt here so its indices line up with allNumbers, which ShowNumber indexes by the
        // winning number.
        allBetsInfo = new WheelOfRichesBetRegion[allNumbers.Length];

        for (int i = 0; i < allNumbers.Length; i++)
        {
            allBetsInfo[i] = allNumbers[i].GetComponent<WheelOfRichesBetRegion>();
        }

        allResults = new List<Transform>();
        allClips = new Dictionary<string, AudioClip>();

        allAudioClips = Resources.LoadAll<AudioClip>("WheelofRichesAudio");

        for (int i = 0; i < allAudioClips.Length; i++)
        {
            // Clip names must be unique, as Dictionary.Add throws on a repeated key.
            allClips.Add(allAudioClips[i].name, allAudioClips[i]);
        }
    }

    public void ShowNumber(int num, string spaces)
    {
        if (num == 0)
        {
            resultsLabel.text = "<color=#00FF00>" + num.ToString() + "</color>\n";
        }
        else if (num == 37)
        {
            // 37 and 38 print letters instead of digits and get no board marker below.
            resultsLabel.text = "<color=#FFFFFF>S</color>\n";
        }
        else if (num == 38)
        {
            resultsLabel.text = "<color=#FFFFFF>B</color>\n";
        }
        else if (allBetsInfo[num].betColor == WheelOfRichesBetRegion.NumberColor.RED)
        {
            resultsLabel.text = "<color=#FF3535>" + num.ToString() + "</color>\n";
        }
        else if (allBetsInfo[num].betColor == WheelOfRichesBetRegion.NumberColor.YELLOW)
        {
            resultsLabel.text = "<color=#FFFF00>" + num.ToString() + "</color>\n";
        }
        else if (allBetsInfo[num].betColor == WheelOfRichesBetRegion.NumberColor.CYAN)
        {
            resultsLabel.text = "<color=#00FFFF>" + num.ToString() + "</color>\n";
        }
        else if (allBetsInfo[num].betColor == WheelOfRichesBetRegion.NumberColor.PINK)
        {
            resultsLabel.text = "<color=#FF69B4>" + num.ToString() + "</color>\n";
        }

        // If no colour branch matched, the label keeps its previous text; the marker and sound
        // still follow.
        if (num != 37 && num != 38)
        {
            var anim = Instantiate(resultsAnim);
            // Parented to the cell and moved to its position so it sits on the number, and tracked
            // so ClearBet can destroy it.
            anim.SetParent(allNumbers[num]);

            anim.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            anim.GetComponentInChildren<Transform>().localScale = new Vector3(0.5f, 0.5f, 1f);

            anim.transform.position = allNumbers[num].position;
            allResults.Add(anim);
        }

        // The clip is found by the cell object's name, so every num used here, including 37 and
        // 38, must index allNumbers and have a clip of that name, or the lookup throws.
        GetComponent<AudioSource>().clip = allClips[allNumbers[num].name];
        GetComponent<AudioSource>().Play();
    }

    public void ClearBet()
    {
        for (int i = 0; i < allResults.Count; i++)
        {
            Destroy(allResults[i].gameObject);
        }

        allResults.Clear();

        resultsLabel.text = "";
    }
}
