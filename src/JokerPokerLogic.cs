using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

/// <summary>
/// The joker poker table: a bet, the deal of five cards, holds and the draw. Cards are shown
/// through JokerResult on the same GameObject, which calls back when they are face up.
/// </summary>
public class JokerPokerLogic : JokerPokerManager
{
    public Text txtName;
    public Text txtBalance;
    public Text txtBet;
    public Text txtWin;
    public Text txtHandId;
    public GameObject alertBox;
    public GameObject dealButton;
    public GameObject drawButton;

    /// <summary>
    /// The five card slots, each with a CardFlipper; a click on one holds it.
    /// </summary>
    public GameObject[] cards;
    public Text[] heldLabels;

    public Sprite[] cardSprites;
    public Dictionary<string, Sprite> dictCards;

    public AudioClip cardflip;
    public AudioClip clipSound;

    private JokerResult result;
    private double balance;
    private double arrivedBalance;
    private bool[] held;
    private bool bCanHold;
    private bool bInHand;
    private bool bMsgDirty;

    protected override void Start()
    {
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);

        result = GetComponent<JokerResult>();
        maxTotalBetLimit = 1000;

        dictCards = new Dictionary<string, Sprite>();
        foreach (Sprite card in cardSprites)
        {
            dictCards.Add(card.name, card);
        }
        held = new bool[cards.Length];

        balance = networkManager.DRealChips;
        txtName.text = networkManager.userID;
        txtBalance.text = string.Format("{0:0.00}", balance);
        txtBet.text = "0";

        alertBox.SetActive(false);
        dealButton.SetActive(false);
        drawButton.SetActive(false);
        makeZero();
    }

    void OnDestroy()
    {
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    #region Bets
    public void OnChipClicked(int chipValue)
    {
        betAmt = chipValue;
    }

    /// <summary>
    /// Adds the last chip clicked to the bet, within the balance and the table limit.
    /// </summary>
    public void PlaceBet()
    {
        if (bInHand)
        {
            ShowAlert("Please wait!");
            return;
        }
        if (betAmt <= 0)
        {
            ShowAlert("Please select a chip");
            return;
        }
        if (betAmt > balance)
        {
            ShowAlert("Not enough balance");
            return;
        }
        if (totalBet + betAmt > maxTotalBetLimit)
        {
            ShowAlert("Max bet limit reached");
            return;
        }

        totalBet += betAmt;
        balance -= betAmt;
        txtBet.text = totalBet.ToString();
        txtBalance.text = string.Format("{0:0.00}", balance);
        PlayAudio(clipSound);
        dealButton.SetActive(true);
    }

    public void Deal()
    {
        bInHand = true;
        dealButton.SetActive(false);
        SendBetDetails();
    }

    protected override void SendBetDetails()
    {
        allBets = new SFSArray();
        SFSObject bet = new SFSObject();
        bet.PutInt(betPosition, 0);
        bet.PutDouble(betAmount, totalBet);
        allBets.AddSFSObject(bet);

        networkManager.SendBetDetails(allBets);
    }
    #endregion

    #region Hold and draw
    public void HoldCard(int index)
    {
        if (!bCanHold)
        {
            return;
        }
        held[index] = !held[index];
        ShowHeld(HoldString());
    }

    /// <summary>
    /// Sends the holds, one character per card: 1 held, 0 replaced.
    /// </summary>
    public void Draw()
    {
        bCanHold = false;
        drawButton.SetActive(false);

        SFSObject data = new SFSObject();
        data.PutUtfString("hold", HoldString());
        sfxServer.Send(new ExtensionRequest("DRAW", data, sfxServer.LastJoinedRoom));
    }

    private string HoldString()
    {
        return new string(held.Select(x => x ? '1' : '0').ToArray());
    }

    public void ShowHeld(string holdstr)
    {
        for (int i = 0; i < heldLabels.Length; i++)
        {
            held[i] = holdstr[i] == '1';
            heldLabels[i].text = held[i] ? "HELD" : "";
        }
    }
    #endregion

    #region Server
    /// <summary>
    /// "MR" carries the five cards; the deal's reply leaves them to hold, the draw's reply (with
    /// realchips) ends the hand with its win.
    /// </summary>
    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];
        ISFSObject resObj = (SFSObject)evt.Params["params"];

        if (cmd != "MR")
        {
            return;
        }

        string dealt = resObj.GetUtfString("cards");
        if (!resObj.ContainsKey("realchips"))
        {
            result.ShowCards(dealt);
            return;
        }

        arrivedBalance = resObj.GetDouble("realchips");
        txtHandId.text = resObj.GetUtfString("handid");
        result.ShowCards(dealt, resObj.GetDouble("winamount"), 0, 0, 0, 0);
    }
    #endregion

    #region Results
    /// <summary>
    /// Clears the holds and the last win before cards are shown.
    /// </summary>
    public void makeZero()
    {
        ShowHeld(new string('0', cards.Length));
        txtWin.text = "";
    }

    /// <summary>
    /// The dealt cards are face up: they can be held, then drawn.
    /// </summary>
    public void ShowCardsAnimResult()
    {
        bCanHold = true;
        drawButton.SetActive(true);
    }

    /// <summary>
    /// This table takes no bonus bet, so only the win is shown.
    /// </summary>
    public void ShowCardsAnimResult(double win, int bonus, double bonusbet, int suit, int winOn)
    {
        txtWin.text = string.Format("{0:0.00}", win);
        ShowCardsTakeResult();
    }

    /// <summary>
    /// Ends the hand with the server's balance.
    /// </summary>
    public void ShowCardsTakeResult()
    {
        balance = arrivedBalance;
        txtBalance.text = string.Format("{0:0.00}", balance);
        totalBet = 0;
        txtBet.text = "0";
        bInHand = false;
    }
    #endregion

    public void LeaveTable()
    {
        if (bInHand)
        {
            ShowAlert("Please wait!");
            return;
        }
        networkManager.LeaveRoom();
    }

    public void PlayAudio(AudioClip clip)
    {
        GetComponent<AudioSource>().clip = clip;
        GetComponent<AudioSource>().Play();
    }

    private void ShowAlert(string msg)
    {
        if (!bMsgDirty)
        {
            bMsgDirty = true;
            alertBox.SetActive(true);
            alertBox.GetComponentInChildren<Text>().text = msg;
            StartCoroutine(HideAlert());
        }
    }

    IEnumerator HideAlert()
    {
        yield return new WaitForSeconds(1.5f);
        alertBox.SetActive(false);
        bMsgDirty = false;
    }
}
