/*
 * Declares the shared bet state and the abstract members each roulette game logic must supply to
 * place, send and clear bets and to start the wheel and check it. Subclasses get the SmartFox
 * connection fields, running bet totals and the list of placed-chip records.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Sfs2X.Core;
using Sfs2X.Entities;
using UnityEngine.UI;
using Newtonsoft.Json;


abstract public class NERGameManager : MonoBehaviour
{

    protected NetworkManager networkManager;

    protected SmartFox sfxServer;

    protected SFSArray allBets;
   
    #region Bet
    protected double betAmt;

    protected double totalBet = 0.0d;
    protected double maxTotalBetLimit;
    protected double prevBetTotal = 0d;
    public Text totalBetLabel;
    public Button[] betChips;
    /// <summary>
    /// 0 means no chip has been picked yet.
    /// </summary>
    protected int lastBetChip = 0;
    public List<Sprite> SpriteChips;

    #endregion

    protected List<betInfo> allBetsInfo = new List<betInfo>();

    /// <summary>
    /// Groups the chips placed on one bet spot with that spot's collider and its maximum bet.
    /// </summary>
    public class betInfo
    {
        public List<Transform> chipsPlaced = new List<Transform>();
        public Collider betCollider;
        public int maxBet;

        /// <summary>
        /// Stores the caller's list itself in place of the default empty one, so later changes to
        /// that list show up here.
        /// </summary>
        public betInfo(List<Transform> _transform, Collider _collider, int _maxbet)
        {
            chipsPlaced = _transform;
            betCollider = _collider;
            maxBet = _maxbet;
        }

        /// <summary>
        /// Starts from the field's fresh empty list and adds the single chip.
        /// </summary>
        public betInfo(Transform _transform, Collider _collider, int _maxbet)
        {
            chipsPlaced.Add(_transform);
            betCollider = _collider;
            maxBet = _maxbet;
        }
    }

    #region Sfx Variables
    protected string betType = "bettype";
    protected string betPosition = "betpos";
    protected string betAmount = "betamount";
    protected string maxbetlimit = "maxbetlimit";
    #endregion
    public Transform chipPlacedPrefab;

    public Vector3 ChipScale = Vector3.one;

    protected bool bIsWheelRotating = false;
    protected bool bIsTableMaxBetLimit = false;
    abstract public double BetAmt();

    abstract public bool BIsWheelRotating();
    abstract public bool BIsTableMaxBetLimit();


    abstract protected void Start();
    abstract protected void OnGameMoveResponse(BaseEvent evt);

    abstract public void SendBetDetails();

    abstract protected void ClearAllBetOnTable();
    /// <summary>
    /// One overload describes a region by type, position name, world position, collider and limits,
    /// and the other takes a whole NERAllBets region; the collider is passed by ref so an
    /// implementation may replace it.
    /// </summary>
    abstract public void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet);
    abstract public void StartWheelRotation();
    abstract public void CheckIfWheelHasStop();
    abstract public void AddSFSBetObject(NERAllBets betRegion);

}
