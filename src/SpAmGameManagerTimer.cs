/*
 * Abstract base for a timer-based betting manager built on SmartFox. It holds the shared bet
 * state, the chip buttons and the server connection. It also declares the hooks a concrete
 * subclass must supply for placing and sending bets, handling server responses and driving the
 * wheel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

public abstract class SpAmGameManagerTimer : MonoBehaviour
{

    protected NetworkManager networkManager;
    protected SmartFox sfxServer;

    protected SFSArray allBets = null;
    protected double betAmt = 0;
    protected double totalBet = 0.0;
    protected double maxTotalBetLimit;
    protected double prevBetTotal= 0.0;
    public Text totalBetLabel;
    public Button[] betChips;
    protected int lastBetChip;
    protected string betType = "bettype";
    protected string betPosition = "betpos";
    protected string betAmount = "betamount";

    protected string maxbetlimit = "maxbetlimit";
    /// <summary>
    /// Ties one bet spot's chip container and collider to that spot's maximum bet.
    /// </summary>
    public struct betInfo
    {
        public Transform chipsPlaced;
        public Collider betCollider;
        public int maxBet;

        public betInfo(Transform _transform, Collider _collider, int _maxbet)
        {
            chipsPlaced = _transform;
            betCollider = _collider;
            
            maxBet = _maxbet;
        }
    }

    protected List<betInfo> allBetsInfo;

    public Transform chipPlacedPrefab;


    protected bool bIsWheelRotating = false;

    protected bool bIsTableMaxBetLimit = false;

    public abstract double BetAmt();

    public abstract bool BIsWheelRotating();
    public abstract bool BIsTableMaxBetLimit();

    /// <summary>
    /// Unity calls Start through the concrete subclass's override, so each subclass must implement
    /// its own startup.
    /// </summary>
    protected abstract void Start();

    protected abstract void OnGameMoveResponse(BaseEvent evt);



    public abstract void SendBetDetails();



    protected abstract void ClearAllBetOnTable();

    /// <summary>
    /// _betCollider is passed by ref, so an implementation may replace the caller's collider
    /// reference.
    /// </summary>
    public abstract void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, 
        ref Collider _betCollider, int _minBet, int _maxBet);

    public abstract void StartWheelRotation();
 
    public abstract void CheckIfWheelHasStop();
 
}
