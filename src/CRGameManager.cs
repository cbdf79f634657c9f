/*
 * Abstract base for a networked betting table with a wheel. It holds the SmartFox connection, the
 * bet array, running totals, chip buttons and sprites. It also declares the hooks a concrete table
 * must supply: taking bets through AddSFSBetObject, sending them with SendBetDetails, spinning and
 * checking the wheel, clearing the table, and handling server moves in OnGameMoveResponse. Apart
 * from betInfo, every flow here is defined by the subclass.
 */
using System.Collections.Generic;
using System.Linq;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public abstract class CRGameManager : MonoBehaviour {
    #region Private INIT
    /// <summary>
    /// Shared string constants for bet type, position, amount and maximum limit, declared once so
    /// subclasses use the same spelling.
    /// </summary>
    protected const string betType = "bettype", betPosition = "betpos", betAmount = "betamount", maxbetlimit = "maxbetlimit";

    protected NetworkManager networkManager;
    protected SmartFox sfxServer;

    protected SFSArray allBets;
    protected double betAmt, totalBet, maxTotalBetLimit, prevBetTotal;

    public Text totalBetLabel;

    public Button[] betChips;
    protected int lastBetChip;
    public List<Sprite> SpriteChips;

    protected List<betInfo> allBetsInfo;
    public Transform chipPlacedPrefab;
    #endregion
    public Vector3 ChipScale = Vector3.one;

    protected bool bIsWheelRotating, bIsTableMaxBetLimit;

    public abstract double BetAmt(); // Bet Amount
    public abstract bool BIsWheelRotating(); // IS wheel Rotating
    public abstract bool BIsTableMaxBetLimit(); // IS table bet limit over

    protected abstract void Start(); // Initial startup
    protected abstract void OnGameMoveResponse(BaseEvent evt); // Get Response from server and perform action

    public abstract void SendBetDetails(); // Send betd details to server

    protected abstract void ClearAllBetOnTable(); // claear all bet given
    public abstract void AddSFSBetObject(
        int _betType,
        string _betPos,
        Vector3 _betPosition,
        ref Collider _betCollider,
        int _minBet,
        int _maxBet
    ); //Make new bet
    public abstract void StartWheelRotation(); // start 
    public abstract void CheckIfWheelHasStop(); // check current game state

    /// <summary>
    /// Groups the chip transforms placed on one bet spot with that spot's collider and maximum bet.
    /// </summary>
    public class betInfo {
        public List<Transform> chipsPlaced = new List<Transform>();
        public Collider betCollider;
        public int maxBet;

        /// <summary>
        /// Stores the caller's list itself as chipsPlaced, replacing the empty list from the field
        /// initializer, so later changes through either reference show in both.
        /// </summary>
        public betInfo(List<Transform> _transform, Collider _collider, int _maxbet) {
            chipsPlaced = _transform;
            betCollider = _collider;
            maxBet = _maxbet;
        }

        public betInfo(Transform _transform, Collider _collider, int _maxbet) {
            chipsPlaced.Add(_transform);
            betCollider = _collider;
            maxBet = _maxbet;
        }
    }
}
