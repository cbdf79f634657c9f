/*
 * Abstract base for a betting table's manager. It holds the SmartFox connection references, the
 * server bet arrays and the per-region betInfo lists, along with the chip buttons and the rules
 * and history windows. It also declares the operations each concrete game must supply for server
 * moves, bet validation, and placing, overriding and removing bets. Subclasses fill the protected
 * fields, and the base exposes several of them as read-only properties.
 */
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;

public abstract class CoreGameManager : MonoBehaviour
{
    protected NetworkManager networkManager;
    protected SmartFox sfxServer;
    protected ISFSObject dataObject;
    protected SFSArray allBets, andarBets, baharBets, PreviousallBets;

    protected double betAmt;

    [Header("BetsRelatedInfo")]
    public double prevBetTotal;
    /// <summary>
    /// Total-bet ceiling, exposed read-only as maxTotBet; it is 50000 unless changed in the
    /// Inspector.
    /// </summary>
    [SerializeField]
    protected double maxTotalBetLimit = 50000;
    protected string betType = "bettype", betPosition = "betpos", betAmount = "betamount", maxbetlimit = "maxbetlimit";
    protected double totalBet;
    protected List<betInfo> allBetsInfo, allBetsInfoAndar, allBetsInfoBahar, previousBetsInfo, previousBetsInfoAndar, previousBetsInfoBahar;

    [Header("ChipsRelatedInfo")]
    [SerializeField]
    protected Button[] betChips;
    protected int lastBetChip;
    protected bool isRefreshChips;

    [SerializeField]
    protected GameObject RulesWindow, HistoryWindow;
    [SerializeField]
    protected Button Historybutton, Rulesbutton;
    [HideInInspector]
    public bool IsWindowOpened;
    [SerializeField]
    protected Text lastWin;

    protected abstract void OnGameMoveResponse(BaseEvent evt);
    public abstract void SendBetDetails(bool bEmpty = false);
    protected abstract void ClearAllBetOnTable();
    public abstract void ShowAlert(string msg, bool temp = true, int type = 1);
    public abstract void AddSFSBetObject(IBetRegion betRegion);
    public abstract void RemoveBet(int _betType, string _betPos);
    public abstract bool CheckValidness(int bettype, string betpos, double betAmt, int minBet = 0, int maxBet = 0);
    public abstract bool CheckOverRideBets( AndharBaharBetRegion betRegion, Vector2 BetPos, double BetAmt, bool isOverRiding, int betType);

    public double maxTotBet
    {
        get { return maxTotalBetLimit; }
    }

    /// <summary>
    /// Only this class and its subclasses can set it; other code may only read it.
    /// </summary>
    public bool BetAcceptFlag { get; protected set; }

    public double BetAmt
    {
        get { return betAmt; }
    }

    public bool IsRefreshChips
    {
        get { return isRefreshChips; }
    }

    public bool IsReady { get; set; }

    /// <summary>
    /// One bet region's state: the chip Transforms stacked on it, its limit, the amount placed kept
    /// as a string, and its type and position.
    /// </summary>
    public class betInfo
    {
        public List<Transform> chipsPlaced = new List<Transform>();
        public int maxBet;
        public string betPlaced;
        public int bettype;
        public int betpos;
        public betInfo(Transform _transform, int _betpos, int _maxbet = 0, string betValue = "", int _bettype = 0)
        {
            chipsPlaced.Add(_transform);
            maxBet = _maxbet;
            betPlaced = betValue;
            bettype = _bettype;
            betpos = _betpos;
        }
        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so later changes made through either
        /// reference are seen by both.
        /// </summary>
        public betInfo(List<Transform> _transform, int _betpos, int _maxbet = 0, string betValue = "", int _bettype = 0)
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
}
