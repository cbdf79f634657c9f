/*
 * Abstract base for the betting game controllers. It holds the shared bet state: the current chip
 * amount, running and previous totals, the table limit, and the SFSArray of bets for the SmartFox
 * server. It also holds the key names used in that array. Subclasses implement placing and sending
 * bets, handling server move responses, clearing the table and driving the wheel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Core;
using Sfs2X.Entities.Data;


public abstract class SpAmGameManagerMiniTimer : MonoBehaviour 
{

	protected NetworkManager		networkManager;
	protected string 				betType 				= "bettype";
	protected string 				betPosition 			= "betpos";
	protected string 				betAmount 				= "betamount";
	protected string 				maxbetlimit 			= "maxbetlimit";
	protected SmartFox 				sfxServer;
	protected SFSArray 				allBets;

	protected double 				betAmt;
	protected double 				totalBet;
	protected double 				maxTotalBetLimit; 
	protected double				prevBetTotal;

	public Text 					totalBetLabel;
	public Button[]					betChips;
	protected int 					lastBetChip;
	public Transform	 			chipPlacedPrefab;
	protected List<betInfo> 		allBetsInfo;
	protected bool 					bIsWheelRotating;


	protected bool 					bIsTableMaxBetLimit;
	/// <summary>
	/// Links a placed chip object to the collider of the region it sits on and to that region's
	/// maximum bet.
	/// </summary>
	public struct betInfo
	{

		public Transform 			chipsPlaced;
		public int 					maxBet;
		public Collider  			betCollider;

		public betInfo(Transform _transform,Collider _collider,int _maxbet)
		{
			chipsPlaced  			= _transform;
			betCollider				= _collider;
			maxBet					= _maxbet;
		}
	}


	public abstract double 			BetAmt ();

	public abstract bool  			BIsWheelRotating();
	public abstract bool 			BIsTableMaxBetLimit ();

	/// <summary>
	/// Start is abstract, so each subclass must supply Unity's Start itself.
	/// </summary>
	protected abstract void 		Start ();
	protected abstract void 		OnGameMoveResponse (BaseEvent evt);
	public abstract void 			SendBetDetails();

	protected abstract void 		ClearAllBetOnTable ();

	public abstract void 			AddSFSBetObject (int _betType ,string _betPos,Vector3 _betPosition,ref Collider _betCollider,int _minBet,int _maxBet);

	public abstract void 			StartWheelRotation ();

	public abstract void 			CheckIfWheelHasStop ();

}
