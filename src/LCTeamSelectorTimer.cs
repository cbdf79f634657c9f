/*
 * Does the same team skinning as LCTeamSelector, driven by LCTimerLogic and sharing its
 * "Teamselected" PlayerPrefs key, so a choice made in one carries to the other. Unlike that class,
 * TeamSwitch here proceeds only while both the clear and the double buttons are active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LCTeamSelectorTimer : MonoBehaviour
{
    public LCTimerLogic logicHolder;
    private const string teamSelected = "Teamselected";
    private const int teamIndia = 0;
    private const int teamAustralia = 1;
    public TeamDataHolders DataHolder;
    public List<TeamData> teamData = new List<TeamData>();

    public int currentSelectedTeam
    {
        get
        {
            return PlayerPrefs.GetInt(teamSelected, teamIndia);
        }
        set
        {
            PlayerPrefs.SetInt(teamSelected, value);
        }
    }
    private void OnEnable()
    {
        CheckTeam();
    }
    public string[] GiveTeamPlayerName()
    {

        return teamData[currentSelectedTeam].playerNames;
    }
    public void TeamSwitch()
    {
        if (logicHolder.mainIsWheelRotating)
        {
            Debug.Log("Wheel Rotating Not Possible To change Team");
            return;
        }
        // Switching is refused if either the clear or the double button is hidden.
        if (!logicHolder.mainclearBtn.gameObject.activeInHierarchy || !logicHolder.maindoubleBtn.gameObject.activeInHierarchy)
        {
            Debug.Log("Not Possible To change Team");
            return;
        }

        // Toggles the team: 0 becomes 1, and any other stored value becomes 0.
        currentSelectedTeam = currentSelectedTeam == teamIndia ? teamAustralia : teamIndia;
        MakeTeamVisible(currentSelectedTeam);
    }
    private void MakeTeamVisible(int index)
    {
        TeamData currentTeam = teamData[index];
        // Sprites reach this holder's otherScript directly. SetPlayerImgs then also forwards them
        // to an LCTeamSelector's holder if one exists in the scene.
        DataHolder.otherScript.AssignData(currentTeam.playerImgSprites);
        DataHolder.SetPlayerImgs(currentTeam.playerImgSprites);
        DataHolder.SetBtnImgs(currentTeam.BtnSprites);
        DataHolder.SetBottomImgs(currentTeam.BottomImgSprite);
        DataHolder.SetWheelFlagImgs(currentTeam.WheelSprite, currentTeam.flagSprite);
        DataHolder.SetBtnBlinker(currentTeam.BtnSprites, currentTeam.highLightSprite);
        DataHolder.CloseChildHistory();
    }

    private void CheckTeam()
    {
        MakeTeamVisible(currentSelectedTeam);
    }
   
}
