/*
 * Defines the abstract game controller that bet regions find by the GameController tag. It holds
 * shared round state, table settings and server handles for subclasses. Regions read its public
 * flags and amounts to decide whether a bet may be placed, then call the abstract methods to add
 * or remove bets. Subclasses set that state and implement the server response, wheel and alert
 * behaviour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// Responsible for controlling the flow of the Roulette game and placing bets.
/// </summary>
/// Tag          : GameController
public abstract class RWGameManager : MonoBehaviour
{
    #region Structures

    public struct betInfo
    {
        public Transform chipsPlaced;
        public int maxBet;
        public string betPlaced;
        public int bettype;
        public string betpos;

        public betInfo(Transform _transform, int _maxbet, string betValue, int _bettype, string _betpos)
        {
            this.chipsPlaced = _transform;
            this.maxBet = _maxbet;
            this.betPlaced = betValue;
            this.bettype = _bettype;
            this.betpos = _betpos;
        }

        /// <summary>
        /// Because betInfo is a struct, an entry read from allBetsInfo is a copy, so calling this
        /// on it leaves the list unchanged unless the copy is stored back.
        /// </summary>
        public void updateBetPlaced(string value)
        {
            this.betPlaced = value;
        }
    };

    #endregion

    #region ProtectedVariables

    protected NetworkManager networkManager = null;

    protected SmartFox sfxServer = null;

    protected SFSArray allBets = null;

    protected double betAmt = 0;
    public double BetAmt { get { return betAmt; } }

    protected bool isRefreshChips = false;
    public bool IsRefreshChips { get { return isRefreshChips; } }

    protected bool bIsRebetNSpinOn = false;
    public bool IsRebet { get { return bIsRebetNSpinOn; } }

    [SerializeField]
    protected Button[] betChips = null;

    [SerializeField]
    protected double maxTotalBetLimit;

    [SerializeField]
    protected Transform wheelPanel = null;

    [SerializeField]
    protected RWSpin baseWheel = null;

    [SerializeField]
    protected Transform chipPlacedPrefab = null;

    [SerializeField]
    protected GameObject RulesWindow = null;
    [SerializeField]
    protected GameObject HistoryWindow = null;

    [SerializeField]
    protected Button Historybutton = null;
    [SerializeField]
    protected Button Rulesbutton = null;

    protected double totalBet = 0;

    [SerializeField]
    protected Text totalBetLabel = null;

    [SerializeField]
    protected Text lastWin = null;

    protected double prevBetTotal = 0; // helper to rebet

    protected int lastBetChip = 0;

    [SerializeField]
    protected Sprite[] bonusSprites = null;

    protected string betType = "bettype";
    protected string betPosition = "betpos";
    protected string betAmount = "betamount";
    protected string maxbetlimit = "maxbetlimit";

    /// <summary>
    /// RWBetRegion ignores its keyboard shortcuts while this is true.
    /// </summary>
    [HideInInspector]
    public bool IsWindowOpened = false;
    /// <summary>
    /// The first entry equals the value that RWHistoryResult.SetResult treats as no bonus, which
    /// hides its bonus label.
    /// </summary>
    protected string[] bonusStrings = { "N", "2X", "3X" };

    /// <summary>
    /// Keyed by bet type; RWBetRegion's hover logic reads the STRAIGHT list and filters it by
    /// position number.
    /// </summary>
    public Dictionary<RWBetRegion.BetType, List<RWBetRegion>> dictBetRegions = null;
    protected List<betInfo> allBetsInfo = null;

    protected bool bIsWheelRotating;
    protected bool bIsTableMaxBetLimit;


    #endregion

    #region PublicVariables
    /// <summary>
    /// Only subclasses can change this; while it is false, regions refuse placement and removal
    /// with an alert.
    /// </summary>
    public bool BetAcceptFlag { get; protected set; }

    /// <summary>
    /// While false, regions drop placement and removal requests without an alert.
    /// </summary>
    public bool IsReady { get; set; }

    public abstract bool BIsWheelRotating();
    public abstract bool BIsTableMaxBetLimit();

    #endregion

    #region Abstracts
    protected abstract void OnGameMoveResponse(BaseEvent evt);

    public abstract void OnBetRegionCreated(RWBetRegion region);
    public abstract void SendBetDetails(bool bEmpty = false);
    protected abstract void ClearAllBetOnTable();
    public abstract void StartWheelRotation();
    public abstract void CheckIfWheelHasStop();
    public abstract void StopUpdatingBonus();
    public abstract void ShowAlert(string msg, bool temp = true);
    public abstract void AddSFSBetObject(RWBetRegion betRegion);
    public abstract void RemoveBet(int _betType, string _betPos);
    #endregion
}
