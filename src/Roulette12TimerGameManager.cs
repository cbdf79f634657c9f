/*
 * Abstract base for a timed roulette game manager. It holds shared state for the SmartFox client,
 * the list of bets, the running totals and the chip buttons. Subclasses supply the bet, wheel and
 * server behaviour through the abstract members.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Newtonsoft.Json;

public abstract class Roulette12TimerGameManager : MonoBehaviour
{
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
    protected bool bIsWheelRotating = false;
    protected bool bIsTableMaxBetLimit;
    /// <summary>
    /// Every abstract member below has to be implemented by a concrete subclass, including Start,
    /// which Unity calls on that subclass.
    /// </summary>
    public abstract double BetAmt();
    public abstract bool BIsWheelRotating();
    public abstract bool BIsTableMaxBetLimit();
    protected abstract void Start();
    protected abstract void OnGameMoveResponse(BaseEvent evt);
    public abstract void SendBetDetails();
    protected abstract void ClearAllBetOnTable();
    /// <summary>
    /// The collider is passed by ref, so an implementation can replace the caller's reference.
    /// </summary>
    public abstract void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet);
    public abstract void StartWheelRotation();
    public abstract void CheckIfWheelHasStop();

    /// <summary>
    /// Protected fields, not constants, holding the key strings "bettype", "betpos", "betamount"
    /// and "maxbetlimit"; subclasses can read or reassign them.
    /// </summary>
    protected string betType = "bettype";
    protected string betPosition = "betpos";
    protected string betAmount = "betamount";
    protected string maxbetlimit = "maxbetlimit";

    /// <summary>
    /// Ties a placed chip's transform to its bet collider and maximum bet. As a struct it is copied
    /// on read from allBetsInfo, so an entry changed in place has to be stored back into the list.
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
}
