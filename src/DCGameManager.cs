/*
 * Abstract base component for a betting-table game that talks to a SmartFox server. It holds what
 * every concrete game shares: the server connection, bet totals and limits, chip buttons and
 * sprites, and the list of bet spots. Subclasses provide start-up, server move handling, sending
 * and clearing bets, adding bet spots and wheel rotation. The two protected flags back the
 * matching abstract queries.
 */
using Sfs2X;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class DCGameManager : MonoBehaviour
{
    /// <summary>
    /// Describes one bet spot on the table: where its chips sit, the collider that receives clicks,
    /// its limit, the amount placed kept as a string, and its type and position codes.
    /// </summary>
    public struct betInfo {
        public Transform chipsPlaced;
        public Collider betCollider;
        public int maxBet;
        public string betPlaced;
        public int bettype;
        public string betpos;
        public int range;

        //0-36 only Straight up bet 
        public betInfo(Transform _transform, Collider _collider, int _maxbet, string betValue, int _bettype, string _betpos) {

            this.chipsPlaced = _transform;
            this.betCollider = _collider;
            this.maxBet = _maxbet;
            this.betPlaced = betValue;
            this.bettype = _bettype;
            this.betpos = _betpos;
            // A range of -1 marks a bet that covers no range, which keeps straight-up spots apart
            // from the range bets built by the next constructor.
            this.range = -1;
        }

        //Range betting 1st 12 | 2nd 12 | 3rd 12
        public betInfo(Transform _transform, Collider _collider, int _maxbet, string betValue, int _bettype, string _betpos, int _range)
        {

            this.chipsPlaced = _transform;
            this.betCollider = _collider;
            this.maxBet = _maxbet;
            this.betPlaced = betValue;
            this.bettype = _bettype;
            this.betpos = _betpos;
            this.range = _range;
        }

        /// <summary>
        /// Builds an empty entry. The argument is ignored: reference fields are set to null,
        /// numeric fields to -1, and range to -999, so it differs from both the -1 case and any
        /// supplied range.
        /// </summary>
        public betInfo(int _range)
        {

            this.chipsPlaced = null;
            this.betCollider = null;
            this.maxBet = -1;
            this.betPlaced = null;
            this.bettype = -1;
            this.betpos = null;
            this.range = -999;
        }


        /// <summary>
        /// betInfo is a struct, so calling this on a copy, such as an element read out of a
        /// List&lt;betInfo&gt;, changes only that copy. The list element must be assigned back for
        /// the change to stay.
        /// </summary>
        public void updateBetPlaced(string value)
        {
            this.betPlaced = value;
        }

    }


    protected NetworkManager networkManager;
    protected SmartFox sfxServer;

    protected string betType = "bettype";
    protected string betPosition = "betpos";
    protected string betAmount = "betamount";
    protected string maxbetlimit = "maxbetlimit";

    protected SFSArray allBets;
    protected double betAmt;
    protected double totalBet;
    protected double maxTotalBetLimit;
    protected double prevBetTotal;

    public Text totalBetLabel;
    public Button[] betChips;
    public Vector3 ChipScale = Vector3.one;

    protected int lastBetChip;

    public List<Sprite> SpriteChips;

    protected List<betInfo> allBetsInfo;

    public Transform chipPlacedPrefab;

    public AudioClip SpinSounds;

    /// <summary>
    /// Each abstract query has a protected field further down with the same meaning. The subclass
    /// decides how the two stay in step.
    /// </summary>
    public abstract double BetAmt();

    public abstract bool BIsWheelRotating();

    public abstract bool BIsTableMaxBetLimit();

    protected bool bIsWheelRotating;

    protected bool bIsTableMaxBetLimit;

    protected abstract void Start();

    protected abstract void OnGameMoveResponse(Sfs2X.Core.BaseEvent evt);

    public abstract void SendBetDetails();

    protected abstract void ClearAllBetOnTable();

    /// <summary>
    /// The collider is passed by ref, so an implementation can replace the caller's collider
    /// reference as well as read it.
    /// </summary>
    public abstract void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet);

    public abstract void StartWheelRotation();

    public abstract void CheckIfWheelHasStop();

}
