/*
 * Declares the shared state and required operations of a roulette game manager that talks to a
 * SmartFox server. Subclasses hold the server connection, the SFSArray of bets, running totals and
 * the chip selection. They implement the abstract methods for placing bets, clearing the table,
 * rebetting and running the wheel. betInfo groups the chip transforms stacked on one bet spot with
 * that spot's collider and maximum bet.
 */
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class ERGameManagerMiniTimer : MonoBehaviour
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
    public List<Sprite> SpriteChips;
    protected List<betInfo> allBetsInfo;
    public Transform chipPlacedPrefab;
    protected bool bIsWheelRotating;
    protected bool bIsTableMaxBetLimit;
    public Vector3 ChipScale = new Vector3(1f, 1f, 1f);

    protected string betType = "bettype"; // in integer
    protected string betPosition = "betpos"; // in string
    protected string betAmount = "betamount"; //in integer
    protected string maxbetlimit = "maxbetlimit"; //in integer

    public class betInfo
    {
        /// <summary>
        /// The list constructor replaces this initial list with the caller's list, which is then
        /// shared rather than copied; the single-transform constructor adds to this fresh list.
        /// </summary>
        public List<Transform> chipsPlaced = new List<Transform>();
        public Collider betCollider;
        public int maxBet;
        public betInfo(List<Transform> _transform, Collider _collider, int _maxbet)
        {
            chipsPlaced = _transform;
            betCollider = _collider;
            maxBet = _maxbet;
        }

        public betInfo(Transform _transform, Collider _collider, int _maxbet)
        {
            chipsPlaced.Add(_transform);
            betCollider = _collider;
            maxBet = _maxbet;
        }
    }

    /// <summary>
    /// These three accessors let other components query state that is otherwise kept in protected
    /// fields.
    /// </summary>
    abstract public double BetAmt();
    abstract public bool BIsWheelRotating();
    abstract public bool BIsTableMaxBetLimit();
    abstract protected void Start();
    abstract protected void OnGameMoveResponse(BaseEvent evt); //For  OnWheel Rotate Callback From Server
    abstract public void SendBetDetails(); // For Rebet
    abstract protected void ClearAllBetOnTable();
    abstract public void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet);
    abstract public void StartWheelRotation();
    abstract public void CheckIfWheelHasStop();

}
