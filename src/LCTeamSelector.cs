/*
 * Skins the scene for one of two teams. TeamData holds each team's inspector-set sprites and
 * player names, and TeamDataHolders holds the UI Images and blinkers those sprites are applied to.
 * LCTeamSelector keeps the chosen index in PlayerPrefs under "Teamselected", defaulting to 0, and
 * applies it on every OnEnable. TeamSwitch flips the index only while the wheel is idle, the
 * clear, double and spin buttons are all hidden and no rebet is pending. teamData needs entries at
 * indices 0 and 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TeamData
{
    public string teamName;
    public Sprite[] playerImgSprites;
    public Sprite BtnSprites;
    public Sprite highLightSprite;
    public Sprite BottomImgSprite;
    public Sprite WheelSprite;
    public Sprite flagSprite;
    public string[] playerNames;

}
[System.Serializable]
public class TeamDataHolders
{
    public BingoAtlas otherScript;
    public Image[] playerImgs;
    public Image[] BtnImgs;
    public LCBlinkEffect[] BtnBlinkers;
    public Image[] BottomImgs;
    public Image wheelImg;
    public Image flagImg;
    public GameObject historyHolderParent;


    /// <summary>
    /// totalSprites needs at least as many entries as playerImgs, or indexing throws. The sprites
    /// are also forwarded to otherScript on the holder of the first LCTeamSelector found in the
    /// scene, which need not be this holder.
    /// </summary>
    public void SetPlayerImgs(Sprite[] totalSprites)
    {
        for (int i = 0; i < playerImgs.Length; i++)
        {    
            playerImgs[i].sprite = totalSprites[i];  
        }

        if (Object.FindObjectOfType<LCTeamSelector>() != null)
        {
            Object.FindObjectOfType<LCTeamSelector>().DataHolder.otherScript.AssignData(totalSprites);
        }

        Debug.LogError("... Devon player set here ");
    }
    /// <summary>
    /// Every button gets the same team sprite.
    /// </summary>
    public void SetBtnImgs(Sprite BtbSprite)
    {
        for (int i = 0; i < BtnImgs.Length; i++)
        {
            BtnImgs[i].sprite = BtbSprite;
        }
    }
    public void SetBottomImgs(Sprite bottomSprite)
    {
        for (int i = 0; i < BottomImgs.Length; i++)
        {
            BottomImgs[i].sprite = bottomSprite;
        }
    }
    public void SetWheelFlagImgs(Sprite wheelSprite, Sprite flagSprite)
    {
        wheelImg.sprite = wheelSprite;
        flagImg.sprite = flagSprite;
    }
   
   /// <summary>
   /// Each blinker alternates between the team's button sprite and its highlight sprite.
   /// </summary>
   public void SetBtnBlinker(Sprite normalSprite, Sprite highLightSprite)
   {
    for(int i=0; i<BtnBlinkers.Length; i++)
        {
            BtnBlinkers[i].SetMyBlinkSprites(normalSprite, highLightSprite);
        }
   }

    /// <summary>
    /// Hides each direct child of the history parent; the parent itself stays active.
    /// </summary>
    public void CloseChildHistory()
    {
        for(int i=0; i< historyHolderParent.transform.childCount; i++)
        {
            historyHolderParent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
public class LCTeamSelector : MonoBehaviour
{   
    public LCLogic logicHolder;
    private const string teamSelected = "Teamselected";
    private const int teamIndia = 0;
    private const int teamAustralia = 1;
    public TeamDataHolders DataHolder;
    public List<TeamData> teamData = new List<TeamData>();

    /// <summary>
    /// Reads and writes PlayerPrefs on every access, so the choice persists and is shared with
    /// LCTeamSelectorTimer, which uses the same key; the stored int indexes teamData directly.
    /// </summary>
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
        Debug.LogError("Awake in LCTeamSelector ");
        CheckTeam();
    }
    public string[] GiveTeamPlayerName()
    {
        return teamData[currentSelectedTeam].playerNames;
    }
    public void TeamSwitch()
    {
        if(logicHolder.mainIsWheelRotating)
        {
            Debug.Log("Wheel Rotating Not Possible To change Team");
            return;
        }
        // Any of these buttons being visible, or a pending rebet, counts as a round in progress,
        // and the team stays as it is.
        if (logicHolder.mainclearBtn.gameObject.activeInHierarchy || logicHolder.maindoubleBtn.gameObject.activeInHierarchy || logicHolder.mainSpinBtn.gameObject.activeInHierarchy || logicHolder.IsRebet)
        {
            Debug.Log("Not Possible To change Team");
            return;
        }

        // Toggles the team: 0 becomes 1, and any other stored value becomes 0.
        currentSelectedTeam = currentSelectedTeam == teamIndia ? teamAustralia : teamIndia;
        Debug.Log(".. currentSelectedTeam : " + currentSelectedTeam);
        MakeTeamVisible(currentSelectedTeam);
    }
    /// <summary>
    /// Applies every sprite group from teamData[index], then closes the open history entries.
    /// </summary>
    private void MakeTeamVisible(int index)
    {
        Debug.Log("Selected index :" + index);
        TeamData currentTeam = teamData[index];
        Debug.Log(currentTeam.teamName + " : Selected ");
        DataHolder.SetPlayerImgs(currentTeam.playerImgSprites);
        DataHolder.SetBtnImgs(currentTeam.BtnSprites);
        DataHolder.SetBottomImgs(currentTeam.BottomImgSprite);
        DataHolder.SetWheelFlagImgs(currentTeam.WheelSprite, currentTeam.flagSprite);
        DataHolder.SetBtnBlinker(currentTeam.BtnSprites,currentTeam.highLightSprite);
        DataHolder.CloseChildHistory();
        
    }

    private void CheckTeam()
    {
       
        MakeTeamVisible(currentSelectedTeam);
    }
}
