/*
 * Abstract base for slot-style games that hold a SmartFox connection, a bet list and total-bet
 * limits. Subclasses supply startup, sending bet details to the server, and handling the server's
 * game-move response event.
 */
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public abstract class SlotGameManager : MonoBehaviour
{ 
    protected abstract void Start();
    
    protected NetworkManager networkManager;
    protected Sfs2X.SmartFox sfxServer;

    protected abstract void SendBetDetails();

    protected SFSArray allBets;

    protected string betAmount = "betamount";
    protected string bettype = "bettype";

    protected SFSArray cloneArray;

    protected double maxTotalBetLimit;
    protected double minTotalBetLimit;
    protected double totalBetAmt;

    protected abstract void OnGameMoveResponse(BaseEvent evt);
}
