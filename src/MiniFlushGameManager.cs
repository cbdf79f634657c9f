/*
 * Abstract base for a MiniFlush betting table. It holds the SmartFox client and NetworkManager
 * references, the running bet totals and limits, and the placed bets in two forms: SFSArray
 * payloads and betInfo lists that track chips on the table. Subclasses supply Start, the server
 * response handler, clearing of bets and the table-limit check. Bet regions pass themselves to
 * AddSFSBetObject.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public abstract class MiniFlushGameManager : MonoBehaviour {
	#region Variables

	//Logical Variables
	protected NetworkManager networkManager;
	protected SmartFox sfxServer;

	//bet array(s)
	protected SFSArray allBets;
	protected SFSArray dummyAllBets;


	//bet variables
	protected double betAmt = 0;
	protected double selectedBetAmt = 0;
	protected double totalBet = 0;
	protected double maxTotalBetLimit = 0;
	protected double prevBetTotal = 0;

	/// <summary>
	/// Key names used when reading or writing bet fields in SmartFox objects, so that subclasses
	/// share one spelling.
	/// </summary>
	protected const string betType = "bettype";
	protected const string betPosition = "betpos";
	protected const string betAmount = "betamount";
	protected const string maxbetlimit = "maxbetlimit";
	// bet Variables
	public Text totalBetLabel;

	// Chips management
	public Button[] betChips;
	/// <summary>
	/// -1 means no chip button has been chosen yet.
	/// </summary>
	protected int lastBetChip = -1;
    public List<Sprite> SpriteChips;
	public Vector3 ChipScale = Vector3.one;
	[SerializeField] protected GameObject RulesWindow;
	[SerializeField] protected GameObject HistoryWindow;
	protected List<betInfo> allBetsInfo;
	protected List<betInfo> dummyAllBetsInfo;
	public Transform pfChipPlaced;
	protected bool bIsTableMaxBetLimit = false;
	#endregion

	//properties
	public double BetAmt {
		get{return betAmt;}
	}
	public double SelectedBetAmt {
		get{return selectedBetAmt;}
	}

	#region Structures
	/// <summary>
	/// One bet region on the table: the collider that was hit, the chip transforms stacked on it,
	/// its max bet and the seat position it belongs to.
	/// </summary>
	public class betInfo
	{
		public Collider betCollider;
		public List<Transform> chipsPlaced = new List<Transform>();
		public int maxBet;
		public int userPosition;

		/// <summary>
		/// Keeps the caller's list itself as chipsPlaced, replacing the empty default list, so
		/// later adds through either reference show up in both.
		/// </summary>
		public betInfo(List<Transform> _transform, Collider _collider, int _maxbet, int _userPosition )
		{
			chipsPlaced = _transform;
			betCollider = _collider;
			maxBet = _maxbet;
			userPosition = _userPosition;
		}
		/// <summary>
		/// Starts from the field's own empty list and adds the single chip to it.
		/// </summary>
		public betInfo(Transform _transform, Collider _collider, int _maxbet, int _userPosition )
		{
			chipsPlaced.Add(_transform);
			betCollider = _collider;
			maxBet = _maxbet;
			userPosition = _userPosition;
		}
	}

	#endregion
	#region Overrides

	/// <returns>bool value defining if the max bet per table has occured</returns>
	public abstract bool BIsTableMaxBetLimit();

	#endregion


	protected abstract void Start();

	protected abstract void OnGameMoveResponse (BaseEvent evt);

	protected abstract void ClearAllBetOnTable();

	public abstract void AddSFSBetObject(MiniFlushBets betRegion);
}
