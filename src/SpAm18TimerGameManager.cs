/*
 * Abstract base for a timed roulette game manager. It holds the state that a concrete manager
 * shares with the table: bet field names, network handles, running bet totals, chip buttons and
 * the list of placed bets. It also declares the operations a subclass must supply: start-up,
 * handling the server's move response, sending bets, adding a bet, clearing the table and driving
 * the wheel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X;

public abstract class SpAm18TimerGameManager : MonoBehaviour
{

    /// <summary>
    /// Plain protected strings, not readonly, so a subclass can read or overwrite these values.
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


    /// <summary>
    /// This is a struct, so an item read from allBetsInfo is a copy, and changing one of its fields
    /// needs the element written back into the list.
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


    /// <summary>
    /// These three accessors expose the protected fields betAmt, bIsWheelRotating and
    /// bIsTableMaxBetLimit to bet spots and other callers.
    /// </summary>
    public abstract double BetAmt();
    public abstract bool BIsWheelRotating();

    public abstract bool BIsTableMaxBetLimit();

    protected abstract void Start();
    protected abstract void OnGameMoveResponse(BaseEvent evt);
    /// <summary>
    /// send to server bet details
    /// </summary>
    public abstract void SendBetDetails();

    protected abstract void ClearAllBetOnTable();

    /// <summary>
    /// The collider is passed by ref, so an implementation can replace the caller's collider
    /// reference.
    /// </summary>
    public abstract void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet);

    public abstract void StartWheelRotation();

    public abstract void CheckIfWheelHasStop();
}
