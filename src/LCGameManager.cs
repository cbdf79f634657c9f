/*
 * Shared base for the game controller that every betting region talks to. It holds the table state
 * the regions check before acting: readiness, wheel spin, bet acceptance, rebet, chip refresh and
 * the current chip amount. It also declares the abstract steps a concrete game must supply:
 * registering regions, adding and removing bets, sending bet details, spinning and stopping the
 * wheel, and showing alerts. The string constants are the keys for the bet fields, and allBets
 * holds bet data as a SmartFox SFSArray.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

public abstract class LCGameManager : MonoBehaviour	
{
	
	protected NetworkManager networkManager;
	protected SmartFox sfxServer;

	protected SFSArray allBets;

   

    /// <summary>
    /// The chip value that the next bet will use; zero means no chip is selected, and regions
    /// refuse to place a bet while it is zero.
    /// </summary>
    protected double betAmt;
    public double BetAmt
    {
        get
        {
            return betAmt;
        }
    }

    [SerializeField]
    protected UnityEngine.UI.Button[] betChips;

    [SerializeField]
    protected double maxTotalBetLimit;

    [SerializeField]
    protected Transform wheelPanel;            // Spinning wheel

    [SerializeField]
    protected LCSpin baseWheel;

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


    protected double totalBet;              // Chips placed on table

    [SerializeField]
    protected UnityEngine.UI.Text totalBetLabel;          //! Clips placed on table 

    [SerializeField]
    protected UnityEngine.UI.Text lastWin;         //! Last Win  

    protected double prevBetTotal;           // Needed in when you hit redo the first time

    protected int lastBetChip;

    protected string[] bonusStrings;

    [SerializeField]
    protected Sprite[] bonusSprites;

    protected bool isRefreshChips;

    public bool IsRefreshChips { get { return isRefreshChips; } }

    /// <summary>
    /// While true, regions reject both placing and removing bets and ask the player to use the
    /// Rebet button.
    /// </summary>
    protected bool bIsRebetNSpinOn = false;
    [HideInInspector]
    public bool IsWindowOpened = false;

    public bool IsRebet
    {
        get { return bIsRebetNSpinOn; }
    }
    /// <summary>
    /// Only subclasses can open or close betting; regions read it to decide whether to show the
    /// closed-betting alert.
    /// </summary>
    public bool BetAcceptFlag { get; protected set; }

	
	public bool IsReady { get; set; }

    /// <summary>
    /// Groups the registered regions by bet type; the EVEN and ODD hover logic reads the STRAIGHT
    /// list from it.
    /// </summary>
    public Dictionary<LCBetRegion.BetType, List<LCBetRegion>> dictBetRegions;
    protected List<betInfo> allBetsInfo;

    protected bool bIsWheelRotating = false;
    public bool mainIsWheelRotating
    {
        get { return bIsWheelRotating;  }
    }

    protected bool bIsTableMaxBetLimit;

    protected const string betType = "bettype";
    protected const string betPosition = "betpos";
    protected const string betAmount = "betamount";
    protected const string maxbetlimit = "maxbetlimit";

    /// <summary>
    /// Because betInfo is a struct, a copy read from allBetsInfo must be written back into the list
    /// for an updateBetPlaced change to last.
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
            this.betPlaced = value;
        }
    }

    /// <summary>
    /// Subclasses report the spin and table-limit state through these methods; regions check them
    /// before every bet change.
    /// </summary>
    public abstract bool BIsWheelRotating();
    public abstract bool BIsTableMaxBetLimit();

    protected abstract void OnGameMoveResponse(BaseEvent evt);

    public abstract void OnBetRegionCreated(LCBetRegion region);

    /// <summary>
    /// bEmpty defaults to false; a true value is passed to send with no bets.
    /// </summary>
    public abstract void SendBetDetails(bool bEmpty = false);

    protected abstract void ClearAllBetOnTable();

    public abstract void StartWheelRotation();

    public abstract void CheckIfWheelHasStop();

    public abstract void StopUpdatingBonus();

    public abstract void ShowAlert(string msg, bool temp = true);

    public abstract void AddSFSBetObject(LCBetRegion betRegion);

    public abstract void RemoveBet(int _betType, string _betPos);
}
