/*
 * Declares the shared state and abstract operations that a roulette table controller must supply:
 * server connection, chip amount and bet totals, a table limit, the chip buttons, a list of
 * placed-bet records, and flags for wheel rotation and table limit. Subclasses implement the
 * server move handler, bet sending, chip placement, table clearing and wheel start and stop
 * checks, so the behaviour lives entirely in the derived class.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using UnityEngine.UI;

public abstract class Roulette12GameManager : MonoBehaviour {

	//sfs property
	protected NetworkManager networkManager;
	protected SmartFox sfxServer;
	protected SFSArray allBets;
	protected double betAmt;
	protected double totalBet;
	protected double maxTotalBetLimit;
	protected double prevBetTotal;

	//ui property
	public Text totalBetLabel;
	public UnityEngine.UI.Button[] betChips;
	protected int lastBetChip;

	protected List<betInfo> allBetsInfo;
	public Transform chipPlacedPrefab;

	
	//flags
	protected bool bIsWheelRotating;
	protected bool bIsTableMaxBetLimit;
	public abstract double BetAmt ();
	public abstract bool BIsWheelRotating ();
	public abstract bool BIsTableMaxBetLimit ();
	//event handler
	protected abstract void Start ();
	protected abstract void OnGameMoveResponse(BaseEvent evt);

	//functions
	public abstract void SendBetDetails();
	protected abstract void ClearAllBetOnTable();
	/// <summary>
	/// Takes the collider by ref, so an implementation may replace the caller's field; the chip
	/// button passes its own collider here.
	/// </summary>
	public abstract void AddSFSBetObject (int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet);
	public abstract void StartWheelRotation ();
	public abstract void CheckIfWheelHasStop ();


	/// <summary>
	/// Field names kept as protected strings; nothing in this base class reads them.
	/// </summary>
	protected string betType     = "bettype";
	protected string betPosition = "betpos";
	protected string betAmount   = "betamount";
	protected string maxbetlimit = "maxbetlimit";


/// <summary>
/// Record of one bet spot: the chip object placed, the spot's collider, its limit, the placed
/// amount as a string and the type and position keys.
/// </summary>
public struct betInfo {
	public Transform chipsPlaced;
		public Collider betCollider;
	public int maxBet;
	public string betPlaced;
	public int bettype;
	public string betpos;
	

	public betInfo (Transform _transform, Collider _collider, int _maxbet, string  betValue, int _bettype, string _betpos) {
		chipsPlaced = _transform;
		betCollider = _collider;
		maxBet 		= _maxbet;
		betPlaced   = betValue;
		bettype     = _bettype;
		betpos      = _betpos;
	}

	/// <summary>
	/// Being a struct method, this changes only the copy it is called on; an element read out of a
	/// List must be written back for the change to stick.
	/// </summary>
	public void updateBetPlaced(string value) {
		betPlaced = value;
	}
}
}
