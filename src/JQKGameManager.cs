/*
 * Base class for a wheel betting game's manager. It holds the shared state that bet regions
 * consult before acting: the selected chip amount and the readiness, bet-accept, refresh, rebet
 * and window flags. It also declares the abstract operations that concrete games implement to
 * place, remove and send bets over SmartFox and to run the wheel. Bet regions register through
 * OnBetRegionCreated, then read dictBetRegions and the flags before calling AddSFSBetObject or
 * RemoveBet.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using TMPro;



public abstract class JQKGameManager : MonoBehaviour
{
    protected NetworkManager networkManager;
    protected SmartFox sfxServer;
    /// <summary>
    /// These hold key names, not bet data: the strings that label the type, position, amount and
    /// limit fields of bet objects.
    /// </summary>
    protected string betType = "bettype";
    protected string betPosition = "betpos";
    protected string betAmount = "betamount";
    protected string maxbetlimit = "maxbetlimit";

    //lists of all the bets
    protected SFSArray allBets;
    //stores the last chip clicked
    protected double betAmt;

    //reference to the active betting buttons
    [SerializeField]
    protected Button[] betChips;

    //holds the table max bet limit
    [SerializeField]
    protected double maxTotalBetLimit;
    [SerializeField]
    protected Transform wheelPanel;
    [SerializeField]
    protected Transform effect;
    [SerializeField]
    protected JQKSpin baseWheel;
    [SerializeField]
    protected Transform chipPlacedPrefab;
    [SerializeField]
    protected GameObject RulesWindow;
    [SerializeField]
    protected GameObject HistoryWindow;

    [SerializeField]
    protected Button Historybutton;
    [SerializeField]
    protected Button Rulesbutton;
    //keeps track of what the total betting amount is, and where to update it on the canvas
    protected double totalBet;
    [SerializeField]
    protected Text totalBetLabel;
    [SerializeField]
    protected Text lastWin;
    //keeps track of the previous bet total (used for the rebet function)
    protected double prevBetTotal;

    //keep track of the last bet chip you've placed (used for autopress)
    protected int lastBetChip;

    //Anim text values
    [SerializeField]
    protected Sprite[] bonusSprites;
    /// <summary>
    /// Index 0, "N", means no bonus; it matches the "N" check in JQKHistoryResult.SetResult that
    /// hides the bonus label.
    /// </summary>
    protected string[] bonusStrings = new string[] { "N", "2X", "3X" };

    protected bool isRefreshChips = false;
    public bool IsRefreshChips
    {
        get
        {
            return isRefreshChips;
        }
    }

    protected bool bIsRebetNSpinOn = false;
    /// <summary>
    /// While true, bet regions refuse both placing and removing, and alert the player to use the
    /// Rebet button.
    /// </summary>
    public bool IsRebet
    {
        get
        {
            return bIsRebetNSpinOn;
        }
    }

    /// <summary>
    /// Bet-region hotkeys are ignored while this is true.
    /// </summary>
    [HideInInspector]
    public bool IsWindowOpened;

    /// <summary>
    /// Keyed by region type. JQKBetRegion.OnHover reads the STRAIGHT list, so that list must be
    /// filled before the pointer hovers over an EVEN or ODD region.
    /// </summary>
    public Dictionary<JQKBetRegion.BetType, List<JQKBetRegion>> dictBetRegions;

    protected List<betInfo> allBetsInfo;

    protected bool bIsWheelRotating;

    protected bool bIsTableMaxBetLimit;


    /// <summary>
    /// This is a struct, so updateBetPlaced changes only the copy it is called on; a betInfo held
    /// in allBetsInfo must be written back into the list to keep the new value.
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
            chipsPlaced = _transform;
            maxBet = _maxbet;
            betPlaced = betValue;
            bettype = _bettype;
            betpos = _betpos;
        }

        public void updateBetPlaced(string value)
        {
            betPlaced = value;
        }
    }

    public double BetAmt
    {
        get
        {
            return this.betAmt;
        }
    }

    /// <summary>
    /// Only subclasses can set this; while it is false, regions alert "No More Play Please" and
    /// refuse bets.
    /// </summary>
    public bool BetAcceptFlag
    {
        get;
        protected set;
    }

    /// <summary>
    /// Publicly settable; while it is false, regions drop clicks and removals without any alert.
    /// </summary>
    public bool IsReady
    {
        get;
        set;
    }

    public abstract bool BIsWheelRotating();

    public abstract bool BIsTableMaxBetLimit();

    protected abstract void OnGameMoveResponse(BaseEvent evt);

    public abstract void OnBetRegionCreated(JQKBetRegion region);

    public abstract void SendBetDetails(bool bEmpty = false);

    public abstract double getTotalBetAmount(JQKBetRegion betRegion);

    protected abstract void ClearAllBetOnTable();

    public abstract void StartWheelRotation();

    public abstract void CheckIfWheelHasStop();
    public abstract void StopUpdatingBonus();


    public abstract void ShowAlert(string msg, bool temp = true);

    public abstract void AddSFSBetObject(JQKBetRegion betRegion);

    public abstract void RemoveBet(int _betType, string _betPos);
}
