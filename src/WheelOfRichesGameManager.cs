/*
 * Abstract Unity base component for a wheel betting game that holds shared betting state: the chip
 * value, running and previous totals, a total-bet limit, the placed bets both as betInfo entries
 * and as a SmartFox array, and wheel and limit flags. Subclasses supply startup, sending bets,
 * handling the server's move response, clearing the table and wheel rotation.
 */
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;

public abstract class WheelOfRichesGameManager : MonoBehaviour
{
    /// <summary>
    /// Records one bet spot: the chip object shown there, its maximum bet, the amount placed (kept
    /// as a string), and its bet type and position.
    /// </summary>
    public struct betInfo
    {
        public Transform chipsPlaced;
        public int maxBet;
        public string betPlaced;
        public int bettype ;
        public string betpos;
        public betInfo(Transform _transform,int _maxbet,string betValue,int _bettype,string _betpos)
        {
            chipsPlaced = _transform;
            maxBet = _maxbet;
            betPlaced = betValue;
            bettype = _bettype;
            betpos = _betpos;
        }

        /// <summary>
        /// betInfo is a struct, so this changes only the copy it is called on; to change an entry
        /// in allBetsInfo, read it, update it and store it back.
        /// </summary>
        public void updateBetPlaced(string value)
        {
            betPlaced = value;
        }
    }
    
    protected NetworkManager networkManager;
    protected SmartFox sfxServer;
    protected SFSArray allBets;
    protected double betAmt;
    protected double totalBet;
    protected double maxTotalBetLimit;
    protected double prevBetTotal;
    public Text totalBetLabel;
    public Button[] betChips;
    protected int lastBetChip;
    protected List<betInfo> allBetsInfo;
    public Transform chipPlacedPrefab;
    protected bool bIsWheelRotating;
    protected bool bIsTableMaxBetLimit;
    protected const string betType = "bettype";
    protected const string betPosition = "betpos";
    protected const string betAmount = "betamount";
    protected const string maxbetlimit = "maxbetlimit";
    
    public abstract double BetAmt();
    public abstract bool BIsWheelRotating();
    public abstract bool BIsTableMaxBetLimit();
    protected abstract void Start();
    protected abstract void OnGameMoveResponse(BaseEvent evt);
    public abstract void SendBetDetails();
    protected abstract void ClearAllBetOnTable();
    public abstract void StartWheelRotation();
    public abstract void CheckIfWheelHasStop();
}
