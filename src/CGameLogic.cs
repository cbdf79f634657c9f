/*
 * Base component for game screens. It holds the player name, balance, bet, win and hand-id labels,
 * the history and rules panels, and the bet limits and running bet total for subclasses. Init
 * connects to the tagged NetworkManager and subscribes OnGameMoveResponse to SmartFox extension
 * responses, which OnDestroy removes again.
 */
using Newtonsoft.Json;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

public class CGameLogic : CGameManager
{
    public Text playerName;
    public Text balanceLabel;
    public Text betLabel;
    public Text winLabel;
    public Text handIdLabel;

    public GameHistory history;
    public GameRules rules;

    protected double minTotalBetLimit = 1.0;
    protected double maxTotalBetLimit = 10000.0;
    protected double totalBetPlaced = 0.0;

    protected void Init()
    {
        // InitServer has to come first because it assigns networkManager, which the next line
        // reads.
        InitServer();
        playerName.text = networkManager.Player.PlayerName;
        HideHistory();
    }

    private void OnDestroy()
    {
        RemoveEventListener();
    }

    protected void InitServer()
    {
        // Needs a scene object tagged NetworkManager that carries that component; otherwise this
        // line throws.
        networkManager = GameObject.FindWithTag("NetworkManager").GetComponent<NetworkManager>();
        networkManager.SfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }
    private void RemoveEventListener()
    {
        // Without this, the server connection would keep a handler pointing at the destroyed
        // component.
        networkManager.SfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
    }

    protected override void OnGameMoveResponse(BaseEvent evt)
    {
        // Only logs here; subclasses override it to handle their game's responses.
        Debug.Log("CGameLogic: OnGameMoveResponse()");
    }

    public virtual void LeaveRoom()
   {
        Debug.Log("Leave Table");
        networkManager.LeaveRoom();
    }

    public void ShowHistory()
    {
        showHistory(true);
    }

    public void HideHistory()
    {
        showHistory(false);
    }

    protected void showHistory(bool show)
    {
        history.gameObject.SetActive(show);
    }
}
