using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main controller of the gameClient room. Manages the interaction with user.
/// </summary>
public abstract class ERGameManagerTimer : MonoBehaviour
{
	/// <summary>
	/// These strings are key names used when building bet entries for the server, so changing one
	/// changes what the server receives.
	/// </summary>
	protected string betType ="bettype", betPosition="betpos", betAmount="betamount",maxbetlimit = "maxbetlimit";
	protected NetworkManager networkManager;
	protected Sfs2X.SmartFox sfxServer;

	/// <summary>
	/// Holds the bets built for the current round before they are sent.
	/// </summary>
	protected SFSArray allBets;

	protected double betAmt;
	protected double totalBet;
	protected double maxTotalBetLimit;
	protected double prevBetTotal;
	public Text totalBetLabel;
	public Button[] betChips;
	protected int lastBetChip;
	public List<Sprite> SpriteChips;
	/// <summary>
	/// One entry per bet spot, each holding every chip placed on that spot.
	/// </summary>
	protected List<betInfo> allBetsInfo;
	public Transform chipPlacedPrefab;
	protected bool bIsWheelRotating;
	protected bool bIsTableMaxBetLimit;
	public Vector3 ChipScale = Vector3.one;
	
	/// <returns>double.</returns>
	public abstract double BetAmt();

	/// <returns>bool.</returns>
	public abstract bool BIsWheelRotating();

	/// <returns>bool.</returns>
	public abstract bool BIsTableMaxBetLimit();
	protected abstract void Start();
	/// <param name="evt">Contains the parameters.</param>
	protected abstract void OnGameMoveResponse(BaseEvent evt);

	public abstract void SendBetDetails();
	protected abstract void ClearAllBetOnTable();

	/// <param name="_betType">Represent the betType.</param>
	/// <param name="_betPos">The position of the bet. This also ensures the calculation of the bet result.</param>
	/// <param name="_betPosition">The actual position of the bet on the client region. This keeps track of the selected positioning of the bet on the client region.</param>
	/// <param name="_betCollider">Keeps track of the position of the bet in respect to the client UI.</param>
	/// <param name="_minBet">The minimum amount required to place the bet.</param>
	/// <param name="_maxBet">The maximum amount allowed to place the bet.</param>
	public abstract void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet);

	public abstract void StartWheelRotation();
	public abstract void CheckIfWheelHasStop();
	
	/// Add BetInformation with multiple chip place to this class list along with the collider position.
    public class betInfo
	{
		/// <summary>
		/// The list constructor replaces this list with the caller's own list instead of copying
		/// its contents.
		/// </summary>
		public List<Transform> chipsPlaced = new List<Transform>();
		public Collider betCollider;
		public int maxBet;

		/// Create BetInformation for multiple chip place to this class list along with the collider position on click.
		public betInfo(List<Transform> _transform, Collider _collider, int _maxbet)
		{
			chipsPlaced = _transform;
			betCollider = _collider;
			maxBet = _maxbet;
		}

		/// Create BetInformation for multiple chip place to this class list along with the collider position on click.
		public betInfo(Transform _transform, Collider _collider, int _maxbet)
		{
			// A single-chip entry starts its list with that one chip, and later chips are appended
			// to the same list.
			chipsPlaced.Add(_transform);
			betCollider = _collider;
			maxBet = _maxbet;
		}
	}
}
