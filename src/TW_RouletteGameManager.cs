/*
 * Abstract base for a roulette table on a SmartFox connection. Subclasses supply the getters, the
 * server move handler, bet sending, table clearing and the wheel start and stop checks. This base
 * keeps the shared bet array, the totals, the limit flags and the bet entry key names.
 */
using System.Collections.Generic;
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

public abstract class TW_RouletteGameManager : MonoBehaviour
{
    /// <summary>
    /// Because this is a struct, an element read from allBetsInfo is a copy. Changes must be
    /// written back to the list to stick.
    /// </summary>
    public struct betInfo
    {
        public Transform chipsPlaced;
        /// <summary>
        /// Despite its name, this holds a position vector, not a Collider.
        /// </summary>
        public Vector3 betCollider;
        public int maxBet;

        public betInfo(Transform _transform, Vector3 _collider, int _maxbet)
        {
            chipsPlaced = _transform;
            betCollider = _collider;
            maxBet = _maxbet;
        }
    }

    protected NetworkManager networkManager;
    protected SmartFox sfxServer;
    protected SFSArray allBets;
    protected string betType = "bettype";
    protected string betPosition = "betpos";
    protected string betAmount = "betamount";

    protected double betAmt;
    protected double totalBet;
    protected double prevBetTotal;
    protected double maxTotalBetLimit;
    protected int lastBetChip = 0;

    protected List<betInfo> allBetsInfo;
    protected bool bIsWheelRotating;
    protected bool bIsTableMaxBetLimit;

    public abstract double BetAmt();
    public abstract bool BIsWheelRotating();
    public abstract bool BIsTableMaxBetLimit();
    protected abstract void Start();
    protected abstract void OnGameMoveResponse(BaseEvent evt);
    protected abstract void SendBetDetails();
    protected abstract void ClearAllBetOnTable();
    /// <summary>
    /// Unlike the NER base, this overload takes only a maximum bet and has no minimum.
    /// </summary>
    public abstract void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _maxBet);
    public abstract void StartWheelRotation();
    public abstract void CheckIfWheelHasStop();
}
