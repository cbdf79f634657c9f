/*
 * Defines the abstract base for a betting-table scene manager. It holds the shared betting state:
 * the running total, the limit values, the previous total and the selected chip amount. It also
 * keeps a list of per-spot bet records, an SFSArray of bets, and SmartFox and NetworkManager
 * handles. The abstract methods leave subclasses to implement setup, placing and clearing bets,
 * sending bet details, handling the server's game-move event, and starting and checking the wheel.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Core;

public abstract class RBGameManager : MonoBehaviour
{

    #region public_variable
    public TextMeshProUGUI totalBetLabel;
    [SerializeField] protected Button[] betChips;	//	BetSpots
    public Transform chipPlacedPrefab;			//	ChipPrfb
    [SerializeField] protected GameObject _historyWindow; //show rashi result history
    [SerializeField] protected GameObject _rulesWindow;
    #endregion

    #region private_variables
    protected double totalBet;
    protected double maxTotalBetLimit;
    protected double prevBetTotal;
    protected double betAmt;
    protected int lastBetChip;
    protected bool bIsTableMaxBetLimit;
    protected NetworkManager networkManager;
    protected SmartFox sfxServer;
    /// <summary>
    /// Describes one bet spot on the table: the transform the placed chips go under, the spot's
    /// collider, its maximum bet, the placed amount kept as a string, and the bet type and position
    /// that identify the spot.
    /// </summary>
    public struct betInfo
    {
        public Transform chipsPlaced;
        public Collider betCollider;
        public int maxBet;
        public string betPlaced;
        public int bettype;// when roulette table range
        public string betpos; //for roullete table
        public int range;
        
        /// <summary>
        /// This six-argument form stores range as -1, while the seven-argument form takes range
        /// from the caller.
        /// </summary>
        public betInfo (Transform _transform, Collider _collider, int _maxbet, string betValue, int _bettype, string _betpos)
        {
            chipsPlaced = _transform;
            betCollider = _collider;
            maxBet = _maxbet;
            betPlaced = betValue;
            bettype = _bettype;
            betpos = _betpos;
            range = -1;
        }

        public betInfo(Transform _transform, Collider _collider, int _maxbet, string betValue, int _bettype, string _betpos, int _range)
        {
            chipsPlaced = _transform;
            betCollider = _collider;
            maxBet = _maxbet;
            betPlaced = betValue;
            bettype = _bettype;
            betpos = _betpos;
            range = _range;
        }

        /// <summary>
        /// betInfo is a struct, so this changes only the instance it is called on. An element read
        /// from allBetsInfo is a copy and has to be written back to the list for the change to
        /// stay.
        /// </summary>
        public void updateBetPlaced(string value)
        {
            betPlaced = value;
        }

        /// <summary>
        /// Sets the references to null, the numbers to -1 and range to -999. The -999 tells such an
        /// entry apart from the six-argument form, which uses -1.
        /// </summary>
        public betInfo(int _range)
        {
            chipsPlaced = null;
            betCollider = null;
            maxBet = -1;
            betPlaced = null;
            bettype = -1;
            betpos = null;
            range = -999;
        }
    }
    protected List<betInfo> allBetsInfo;
    protected SFSArray allBets;

    protected bool bIsWheelRotating;
    #endregion

    #region abstract_methods
    public abstract bool BIsWheelRotating();
    public abstract double BetAmt();
    public abstract bool BIsTableMaxBetLimit();
    public abstract void SendBetDetails();
    protected abstract void Start();
    protected abstract void OnGameMoveResponse(BaseEvent evt);
    public abstract void StartWheelRotation();
    public abstract void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet);
    public abstract void CheckIfWheelHasStop();
    protected abstract void ClearAllBetOnTable();
    #endregion

    #region constant_variables
    /// <summary>
    /// Key strings for a bet's type, position, amount and maximum limit. They are instance fields,
    /// so subclasses can read them by these names.
    /// </summary>
    protected string betType = "bettype";
    protected string betPosition = "betpos";
    protected string betAmount = "betamount";
    protected string maxbetlimit = "maxbetlimit";
    #endregion

}
