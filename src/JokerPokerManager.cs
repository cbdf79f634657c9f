using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using TMPro;

/// <summary>
/// Base for the poker table managers. Subclasses supply Start, the server move handler and the bet
/// sender.
/// </summary>
public abstract class JokerPokerManager : MonoBehaviour
{
    protected NetworkManager networkManager;
    protected SmartFox sfxServer;
    /// <summary>
    /// These strings are used as keys, so they must match the names the server expects in each bet
    /// entry.
    /// </summary>
    protected string betPosition = "betpos";
    protected string betAmount = "betamount";

    //lists of all the bets
    protected SFSArray allBets;
    //stores the last chip clicked
    protected double betAmt;

    //keeps track of what the total betting amount is
    protected double totalBet;
    //keeps track of the previous bet total (used for the rebet function)
    protected double prevBetTotal;

    //holds the table max bet limit
    protected double maxTotalBetLimit;

    protected abstract void Start();
    protected abstract void OnGameMoveResponse(BaseEvent evt);
    protected abstract void SendBetDetails();
}
