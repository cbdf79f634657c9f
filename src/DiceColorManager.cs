/*
 * Abstract Unity base for a dice betting table that talks to a SmartFox server. It holds the
 * shared bet state: the chosen chip amount, running totals, the limits, the placed-bet records and
 * a dice-rotating flag. Subclasses supply the lifecycle, the server response handling, sending and
 * clearing bets, and the dice rotation checks.
 */
using System.Collections.Generic;
using UnityEngine;
using Sfs2X;
using Sfs2X.Requests;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using UnityEngine.UI;
using Sfs2X.Entities;

public abstract class DiceColorManager : MonoBehaviour {
	protected NetworkManager networkManager;
	protected SmartFox sfxServer;
	protected SFSArray allBets;
	protected double betAmt;
	protected double totalBet;
	protected double prevBetTotal;
	protected double maxTotalBetLimit;
	public Text totalBetLabel;
	public Button[] betChips;
	public Transform chipPlacedPrefab;
	protected int lastBetChip;
	protected List<betInfo> allBetsInfo;
	protected bool bIsDiceRotating;
	protected bool bIsTableMaxBetLimit;
	/// <summary>
	/// One bet spot: the transform its chips are placed under, the collider that receives clicks,
	/// and its per-spot maximum bet.
	/// </summary>
	public struct betInfo {
		public Transform chipsPlaced;
		public Collider betCollider;
		public int maxBet;
		public betInfo(Transform _transform, Collider _collider, int _maxbet) {
			chipsPlaced = _transform;
			betCollider = _collider;
			maxBet = _maxbet;
		}
	}

	/// <summary>
	/// Key names for bet fields, kept in one place so subclasses building bet objects all use the
	/// same spelling.
	/// </summary>
	protected string betType = "bettype";
	protected string betPosition = "betpos";
	protected string betAmount = "betamount";
	protected string maxbetlimit = "maxbetlimit";


	public abstract double BetAmt();

	public abstract bool BIsDiceRotating();

	public abstract bool BIsTableMaxBetLimit();

	protected abstract void Start();

	protected abstract void OnGameMoveResponse(BaseEvent evt);

	protected abstract void SendBetDetails();

	protected abstract void ClearAllBetOnTable();

	public abstract void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _maxBet);

	public abstract void StartDiceRotation();

	public abstract void CheckIfDiceHasStop();
}
