using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;

/// <summary>
/// The AndarBaharTimer table's buttons and labels: player name, balance, play and win amounts, the
/// past results and the alert box.
/// </summary>
public class UiManager : MonoBehaviour
{
    private static UiManager _instance;
    /// <summary>
    /// Set in Awake, before the game manager's Start uses it.
    /// </summary>
    public static UiManager Instance
    {
        get { return _instance; }
    }

    [SerializeField] Text playerName;
    [SerializeField] Text balance;
    [SerializeField] Text playAmount;
    [SerializeField] Text winAmount;
    [SerializeField] GameObject alertBox;
    [SerializeField] Text alertMessage;
    [SerializeField] Button rebetButton;
    [SerializeField] Button clearButton;
    [SerializeField] Button historyButton;
    [SerializeField] Button exitButton;

    /// <summary>
    /// One label per result item, newest first.
    /// </summary>
    [SerializeField] Text[] previousResults;

    private void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {
        AndharBaharGameManager.winningDetailsSubScription += ShowWinAmount;
    }

    private void OnDisable()
    {
        AndharBaharGameManager.winningDetailsSubScription -= ShowWinAmount;
    }

    /// <summary>
    /// The game manager raises the result once the deal animation is over.
    /// </summary>
    void ShowWinAmount(ISFSObject dataObj)
    {
        SetWinAmount(dataObj.GetUtfString("winamount"));
    }

    /// <summary>
    /// Runs after the game manager's Start has read the player and the balance.
    /// </summary>
    void Start()
    {
        playerName.text = AndharBaharGameManager.Instance.playerName;
        SetBalance(AndharBaharGameManager.Instance.dBalance, AndharBaharGameManager.Instance.double_dBalance, AndharBaharGameManager.Instance.fractdBalance);
    }

    public void EnableDisableBtn(bool flag, Buttons button)
    {
        switch (button)
        {
            case Buttons.Rebet:
                rebetButton.interactable = flag;
                break;
            case Buttons.Clear:
                clearButton.interactable = flag;
                break;
            case Buttons.History:
                historyButton.interactable = flag;
                break;
            case Buttons.Exit:
                exitButton.interactable = flag;
                break;
            case Buttons.All:
                rebetButton.interactable = flag;
                clearButton.interactable = flag;
                historyButton.interactable = flag;
                exitButton.interactable = flag;
                break;
        }
    }

    /// <summary>
    /// Bets are charged on the whole part, so the balance shown adds the fraction back.
    /// </summary>
    public void SetBalance(double dBalance, double double_dBalance, double fract)
    {
        balance.text = string.Format("{0:0.00}", dBalance + fract);
    }

    public void SetPlayAmout(string amount)
    {
        playAmount.text = amount;
    }

    public void SetWinAmount(string amount)
    {
        winAmount.text = amount;
    }

    /// <summary>
    /// Each item is "card-tag", tag "0" for Andar and any other for Bahar, shown as "card (A)" or
    /// "card (B)" like the history.
    /// </summary>
    public void SetPreviousResult(List<string> results)
    {
        for (int i = 0; i < previousResults.Length; i++)
        {
            string[] cardAndTag = i < results.Count ? HelperFunction.HelperFunction.SplitResult2(results[i]) : new string[0];
            previousResults[i].text = cardAndTag.Length < 2 ? "" : cardAndTag[0] + (cardAndTag[1] == "0" ? " (A)" : " (B)");
        }
    }

    /// <summary>
    /// Type 1 is a notice that closes by itself after two seconds; other types stay open.
    /// </summary>
    public void ShowAlertBox(string message, int type)
    {
        CancelInvoke("HideAlertBox");
        alertMessage.text = message;
        alertBox.SetActive(true);
        if (type == 1)
        {
            Invoke("HideAlertBox", 2f);
        }
    }

    void HideAlertBox()
    {
        alertBox.SetActive(false);
    }
}
