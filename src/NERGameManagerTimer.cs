/*
 * Abstract base for a timed wheel-betting game manager that talks to a SmartFox server. It holds
 * the state that derived managers share: the network manager and SmartFox client, the bets as an
 * SFSArray, the bet amounts and limits, the chip buttons and sprites, and the chips placed per bet
 * region. Derived classes supply all of the behaviour: sending bets, handling move responses,
 * clearing the table, adding bet objects, and starting the wheel and checking when it stops.
 */
using System.Collections.Generic;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;

public abstract class NERGameManagerTimer : MonoBehaviour
{
	protected NetworkManager networkManager;
	protected SmartFox sfxServer;
	
	protected SFSArray allBets;
	protected double betAmt;
	protected double totalBet;
	protected double maxTotalBetLimit;
	protected double prevBetTotal;
	
	public Text totalBetLabel;
	public Button [] betChips;
	
	protected int lastBetChip;
	public List<Sprite>SpriteChips = new List<Sprite>();
	protected List<betInfo> allBetsInfo = new List<betInfo>();
	
	public Transform chipPlacedPrefab;
	public Vector3 ChipScale = Vector3.one;
	
	protected bool bIsWheelRotating;
	protected bool bIsTableMaxBetLimit;
	
	/// <summary>
	/// Records the chip transforms placed on one bet region, together with that region's collider
	/// and its maximum bet.
	/// </summary>
	public class betInfo
	{
		public List<Transform> chipsPlaced = new List<Transform>();
		
		public Collider betCollider;
		public int maxBet;
		
		public betInfo(List<Transform> _transform, Collider _collider, int _maxbet)
		{
			// Assigns the caller's list reference, so chips added through either reference show in
			// both.
			chipsPlaced = _transform;
			
			betCollider = _collider;
			maxBet = _maxbet;
		}

		public betInfo(Transform _transform, Collider _collider, int _maxbet)
		{
			// Appends to the empty list that the field initializer created, so the region starts
			// with exactly this one chip.
			chipsPlaced.Add(_transform);
			
			betCollider = _collider;
			maxBet = _maxbet;
		}
	}

	public abstract double  BetAmt();
	public abstract bool BIsWheelRotating();
	public abstract bool BIsTableMaxBetLimit();
	protected abstract void Start();
	protected abstract void OnGameMoveResponse(BaseEvent evt);
	public abstract void SendBetDetails();
	protected abstract void ClearAllBetOnTable();
	public abstract void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet);
	public abstract void StartWheelRotation();
	public abstract void CheckIfWheelHasStop();
	public abstract void AddSFSBetObject(NERAllBetsTimer betRegion);

	/// <summary>
	/// Key names for bet type, position, amount and max limit, kept here so every derived manager
	/// uses the same keys.
	/// </summary>
	protected string betType = "bettype";
	protected string betPosition= "betpos";
	protected string betAmount = "betamount";
	protected string maxbetlimit = "maxbetlimit";
}
