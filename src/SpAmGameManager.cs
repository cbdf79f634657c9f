/*
 * Abstract base for roulette game controllers. It holds the SmartFox connection, the bet array,
 * bet totals, chip buttons and a list of betInfo records. It also declares the operations that bet
 * spots and wheel scripts call, such as adding bets, sending them, clearing the table and checking
 * the wheel state. Concrete subclasses supply all of the behaviour.
 */
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public abstract class SpAmGameManager : MonoBehaviour {
	protected NetworkManager networkManager;
	protected SmartFox sfxServer;
	protected Sfs2X.Entities.Data.SFSArray allBets;
	protected double betAmt = 0;
	protected double totalBet = 0;
	protected double maxTotalBetLimit;
	protected double prevBetTotal = 0;

	public Text totalBetLabel;
	public Button[] betChips;
	protected int lastBetChip = 0;

	protected string betType = "bettype";

	protected string betPosition = "betpos";

	protected string betAmount = "betamount";

	protected string maxbetlimit = "maxbetlimit";

	protected List<betInfo> allBetsInfo;

	public Transform chipPlacedPrefab;

	protected bool bIsWheelRotating = false;

	protected bool bIsTableMaxBetLimit = false;

    /// <summary>
    /// A struct, so reading an element from allBetsInfo gives a copy; calling updateBetPlaced on
    /// that copy does not change the list entry unless the copy is written back.
    /// </summary>
    public struct betInfo {
		public Transform chipsPlaced;
		public Collider betCollider;
		public int maxBet;
		/// <summary>
		/// The bet amount is held as a string.
		/// </summary>
		public string betPlaced;
		public int bettype;
		public string betpos;

		public betInfo (Transform _transform, Collider _collider, int _maxbet, String betValue, int _bettype, string _betpos) {
			chipsPlaced = _transform;
			betCollider = _collider;
			maxBet = _maxbet;
			betPlaced = betValue;
			bettype = _bettype;
			betpos = _betpos;
		}

		public void updateBetPlaced (string value) {
			this.betPlaced = value;
		}
	}

	public abstract double BetAmt();
	public abstract bool	BIsWheelRotating();
	public abstract bool	BIsTableMaxBetLimit();
	protected abstract void Start();
	protected abstract void OnGameMoveResponse(BaseEvent evt);
	public abstract void SendBetDetails();
	protected abstract void ClearAllBetOnTable();
	/// <summary>
	/// The collider is passed by ref, so an implementation may replace the caller's reference.
	/// </summary>
	public abstract void AddSFSBetObject (int _betType,string _betPos, Vector3 _betPosition,
		ref Collider _betCollider, int _minBet, int _maxBet);
	public abstract void StartWheelRotation();
	public abstract void CheckIfWheelHasStop();
}
