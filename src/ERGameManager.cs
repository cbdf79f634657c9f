using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

// *****************************************
//Class responsible for Game mechnaics
// *****************************************
public abstract class ERGameManager : MonoBehaviour {

    //----------------------------------------
    // Information to be sent to the server 
    //----------------------------------------

	//Bet types and position
	protected string betType = "bettype"; 
	protected string betPosition = "betpos";
    //Amount to bet
	protected string betAmount = "betamount";
    //Max Bet limit amount in a round
	protected string maxbetlimit = "maxbetlimit";

    //----------------------------------------
	// Visual information
    //----------------------------------------
 
    public abstract double BetAmt();
    public abstract bool BIsWheelRotating();
	public abstract bool BIsTableMaxBetLimit();
    //Reference to the manager that controls the connection with the server
    protected NetworkManager networkManager;
    // Reference to the connection 
    protected SmartFox sfxServer;

    //Info used to display the bets
    protected SFSArray allBets; 
	protected double betAmt; 
	protected double totalBet; 
	protected double maxTotalBetLimit; 
	protected double prevBetTotal;
    public Text totalBetLabel;
    public Button[] betChips;

    //Bet chips
    protected int lastBetChip;
	public Vector3 ChipScale = new Vector3 (1, 1, 1);

    //Bets placed
    protected List<betInfo> allBetsInfo;
	public Transform chipPlacedPrefab;
	public List<Sprite> SpriteChips; 
    //Is the wheel rotating?
    protected bool bIsWheelRotating; 
	protected bool bIsTableMaxBetLimit; 

    //----------------------------------------
    // SFS Events Handling 
    //----------------------------------------

    // Initialize Start event
    protected abstract void Start();

    // Manage room update response
    protected abstract void OnGameMoveResponse(BaseEvent evt); 

	//clear bets sent from server
	protected abstract void ClearAllBetOnTable();
    //Send bet object on the server
    public abstract void SendBetDetails();

	//----------------------------------------
    // Helper classs used to display bets
    //----------------------------------------
	public class betInfo
	{
		public List<Transform> chipsPlaced = new List<Transform>();
		public Collider betCollider;
		public int maxBet;

        //bet info containing transform list, collider and maxbet
        public betInfo(List<Transform> _transform,Collider _collider, int _maxbet)
		{
			chipsPlaced = _transform;
			betCollider = _collider;
			maxBet = _maxbet;
		}

        //bet info containing transform, collider and maxbet
        public betInfo(Transform _transform, Collider _collider, int _maxbet)
        {
            chipsPlaced.Add(_transform);
            betCollider = _collider;
            maxBet = _maxbet;
        }
	}

	//----------------------------------------
    // Wheel RPC
    //----------------------------------------
	public abstract void AddSFSBetObject (int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet);
	public abstract void StartWheelRotation();
	public abstract void CheckIfWheelHasStop ();
}
