/*
 * Abstract base for a roulette-style table manager. It holds the bet state that concrete game
 * classes share: strings naming the bet fields, the SmartFox connection references, running bet
 * totals, the chip buttons and the list of chips placed on the table. Subclasses supply start-up,
 * handling of server move responses, sending and clearing bets, and the wheel spin and stop
 * checks. Bet spots call AddSFSBetObject to place a chip, and the wheel code calls
 * CheckIfWheelHasStop once the spin ends.
 */
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public abstract class SpAm18GameManager : MonoBehaviour 
{
	/// <summary>
	/// Strings naming the bet fields (type, position, amount and max limit); subclasses decide how
	/// they are used.
	/// </summary>
	protected string betType = "bettype";
	protected string betPosition = "betpos";
	protected string betAmount = "betamount";
	protected string maxbetlimit = "maxbetlimit";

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

	protected List<betInfo> allBetsInfo;
	public Transform chipPlacedPrefab;

	protected bool bIsWheelRotating;
	protected bool bIsTableMaxBetLimit;

	/// <summary>
	/// Record for one bet spot: the chip shown there, its collider, its limit, the amount as text,
	/// and the numeric type and position. Because it is a struct, updateBetPlaced changes only the
	/// copy it is called on, so an element read from allBetsInfo must be written back for the list
	/// to change.
	/// </summary>
	public struct betInfo
	{
		public Transform chipsPlaced;
		public Collider betCollider;
		public int maxBet;
		public string betPlaced;
		public int bettype;
		public string betpos;

		public betInfo(Transform _transform, Collider _collider, int _maxbet, string betValue, int _bettype, string _betpos)
		{
			this.chipsPlaced = _transform;
			this.betCollider = _collider;
			this.maxBet = _maxbet;
			this.betPlaced = betValue;
			this.bettype = _bettype;
			this.betpos = _betpos;
		}

		public void updateBetPlaced(string value)
		{
			this.betPlaced = value;
		}
	};

	public abstract double BetAmt();
	public abstract bool BIsWheelRotating();
	public abstract bool BIsTableMaxBetLimit();

	protected abstract void Start();
	protected abstract void OnGameMoveResponse(BaseEvent evt);
	public abstract void SendBetDetails();
	protected abstract void ClearAllBetOnTable();

	/// <summary>
	/// The collider is passed by ref, so an implementation can replace the caller's collider
	/// reference.
	/// </summary>
	public abstract void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet);
	public abstract void StartWheelRotation();
	public abstract void CheckIfWheelHasStop();
}
