/*
 * Abstract base holding the table state that bet regions read before they act: the chosen chip
 * amount, readiness, whether bets are open, chip refresh and rebet modes, and an open-window flag.
 * Subclasses supply wheel control, limit checks, alerts, and adding, removing and sending bets
 * over a SmartFox connection. Regions register through OnBetRegionCreated and are grouped by bet
 * type in dictBetRegions.
 */
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
using UnityEngine;

public abstract class SingleChanceGameManager : MonoBehaviour
{
    protected NetworkManager networkManager;
    protected SmartFox sfxServer;

    protected SFSArray allBets = null;
    /// <summary>
    /// Zero means no chip is chosen, and PlaceBet refuses to bet until it is set.
    /// </summary>
    protected double betAmt = 0.0f;

    [SerializeField]
    protected UnityEngine.UI.Button[] betChips;

    [SerializeField]
    protected double maxTotalBetLimit = 0;

    [SerializeField]
    protected Transform wheelPanel;

    /// <summary>
    /// Null until a subclass builds it; the even and odd group hover indexes it by STRAIGHT.
    /// </summary>
    public Dictionary<SingleChanceBetRegion.BetType, List<SingleChanceBetRegion>> dictBetRegions;
    public double BetAmt
    {
        get { return betAmt; }
    }
    public bool IsRefreshChips
    {
        get
        {
            return isRefreshChips;
        }
    }
    /// <summary>
    /// When true, both placing and right-click removal stop with an alert.
    /// </summary>
    public bool IsRebet
    {
        get
        {
            return bIsRebetNSpinOn;
        }
    }
    public BlinkEffect cursor;
    [SerializeField]
    protected SingleChanceSpin baseWheel;
    [SerializeField]
    protected Transform chipPlacedPrefab;
    [SerializeField]
    protected GameObject RulesWindow;
    [SerializeField]
    protected GameObject HistoryWindow;

    [SerializeField]
    protected UnityEngine.UI.Button Historybutton;

    [SerializeField]
    protected UnityEngine.UI.Button Rulesbutton;

    [SerializeField]
    protected UnityEngine.UI.Button leaveTable;
    /// <summary>
    /// Regions only read this; only subclasses can open or close betting.
    /// </summary>
    public bool BetAcceptFlag
    {
        get;
        protected set;
    }
    protected double totalBet = 0.0;
    [SerializeField]
    protected UnityEngine.UI.Text totalBetLabel;
    [SerializeField]
    protected UnityEngine.UI.Text lastWin;
    public UnityEngine.Animator ballRollingAnimation;
    public int m_indexBonusResult;
    protected double prevBetTotal = 0.0f;
    protected int lastBetChip = 0;
    [SerializeField]
    protected Sprite[] bonusSprites;

    protected bool isRefreshChips;
    protected bool bIsRebetNSpinOn;
    [HideInInspector]
    public bool IsWindowOpened;

    #region Abstarct Methods
    public abstract bool BIsWheelRotating();
    public abstract bool BIsTableMaxBetLimit();
    #endregion

    protected abstract void OnGameMoveResponse(BaseEvent evt);

    public abstract void OnBetRegionCreated(SingleChanceBetRegion region);
    #region sfsStuffs

    public abstract void SendBetDetails(bool bEmpty = false);
    #endregion

    protected string betType = "bettype";
    protected string betPosition = "betpos";
    protected string betAmount = "betamount";
    protected string maxbetlimit = "maxbetlimit";
    protected string[] bonusStrings = { "N", "2X", "3X" };

    /// <summary>
    /// betInfo is a struct, so updateBetPlaced changes only the copy it is called on; an entry read
    /// from allBetsInfo must be stored back into the list for the change to last.
    /// </summary>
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

        public void updateBetPlaced(string value)
        {
            this.betPlaced = value;
        }
    }
    protected List<betInfo> allBetsInfo;
    protected abstract void ClearAllBetOnTable();
    public abstract void StartWheelRotation();
    public abstract void CheckIfWheelHasStop();
    public abstract void StopUpdatingBonus();
    protected bool bIsWheelRotating;
    protected bool bIsTableMaxBetLimit;
    /// <summary>
    /// Public setter: when false, region bet and removal calls return silently.
    /// </summary>
    public bool IsReady { get; set; }

    public abstract void ShowAlert(string msg, bool temp = true, int type = 1);
    public abstract void AddSFSBetObject(SingleChanceBetRegion betRegion);
    public abstract void RemoveBet(int _betType, string _betPos);
}
