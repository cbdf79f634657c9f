/*
 * Abstract base for a betting-table manager. It holds the state its subclasses share: the SmartFox
 * connection, the array of bets, running bet totals and limits, the chip buttons and the list of
 * placed chips. Subclasses supply the rest: start-up, handling the server's move response, sending
 * bets, clearing the table, adding a bet, and starting and checking the wheel.
 */
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
using Newtonsoft.Json;

public abstract class SpAm18MiniTimerGameManager : MonoBehaviour
{
    /// <summary>
    /// These four fields hold fixed key strings, not bet values. Nothing in this class reads them;
    /// subclasses decide how they are used.
    /// </summary>
    protected string betType = "bettype";
    protected string betPosition = "betpos";
    protected string betAmount = "betamount";
    protected string maxbetlimit = "maxbetlimit";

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

    public abstract double BetAmt();
    public abstract bool BIsWheelRotating();
    public abstract bool BIsTableMaxBetLimit();

    protected abstract void Start();

    protected abstract void OnGameMoveResponse(BaseEvent evt);

    public abstract void SendBetDetails();

    protected abstract void ClearAllBetOnTable();

    /// <summary>
    /// The collider is passed by ref, so an implementation can replace the caller's reference. The
    /// min and max arguments are the limits of the spot being bet on.
    /// </summary>
    public abstract void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet);

    public abstract void StartWheelRotation();
    public abstract void CheckIfWheelHasStop();

    /// <summary>
    /// Ties each placed chip's transform to the collider of the spot it sits on and to that spot's
    /// maximum bet.
    /// </summary>
    public struct betInfo
    {
        public betInfo(Transform _transform, Collider _collider, int _maxbet)
        {
            chipsPlaced = _transform; betCollider = _collider; maxBet = _maxbet;
        }
        public Transform chipsPlaced;
        public Collider betCollider;
        public int maxBet;
    };
}
