/*
 * Connects an 18-number timer wheel scene to a shared SpAmTable. Start copies the scene's labels,
 * buttons and chip prefab into the table, makes it a timer table and registers the server handler;
 * from then on every button and server event is forwarded to the table. The table calls back
 * through ISpAmWheel to reset and start the ball, set the landing pocket, aim the close camera and
 * read the shown result. FixedUpdate steps the round's clock on each physics tick.
 */
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Core;

/// <summary>
/// Table logic of the 18-number timer roulette (pocket 19 is "00"): the table and round are SpAmTable's; this class
/// holds the scene's parts and drives its wheel. A round lasts the network manager's WlgLucky36timervalue (69 s) with
/// the family's 9 s for the spin: bets close at 50, go out at 54, the countdown ends at 60.
/// </summary>
public class SpAm18TimerGameLogic : SpAm18TimerGameManager, ISpAmWheel
{
	public SpAm18TimerBaseRotation innerWheel;
	public SpAm18TimerBaseRotation baseWheel;
	/// <summary>
	/// Found once in Start with FindObjectOfType, so the first results component in the scene
	/// serves ClearResult and ShownResult.
	/// </summary>
	private SpAm18TimerShowResults results;
	private SpAm18TimerBallSpeedManager ballManager;
	/// <summary>
	/// Captured in Start; each spin puts the ball back at this position before it gets its
	/// velocity.
	/// </summary>
	private Vector3 baseBallPosition;

	public GameObject clearButton;
	public GameObject rebetButton;
	public GameObject RefreshButton;
	public GameObject otherScript;
	public Text winLabel;
	public Text previousResultsLabel;
	public Text balanceLabel;
	public Text playerIDLabel;
	public Text TimerLabel;
	public Text hid;
	public Text alert;
	public Transform ballPosition;
	public Transform ChipObj;
	public AudioClip clipSound;
	public AudioClip SpinSounds;
	public bool bIsSpAm18TimerRoulette;

	private SpAmTable table;

	public bool isWheelRotating
	{
		get { return table.isWheelRotating; }
	}

	public bool isRefreshChips
	{
		get { return table.isRefreshChips; }
	}

	public bool BetAcceptFlag
	{
		get { return table.BetAcceptFlag; }
	}

	protected override void Start()
	{
		results = (SpAm18TimerShowResults)FindObjectOfType(typeof(SpAm18TimerShowResults));
		baseBallPosition = ballPosition.position;
		// The speed manager is read from the ball's parent object, so that object must carry it.
		ballManager = ballPosition.parent.GetComponent<SpAm18TimerBallSpeedManager>();
		bIsSpAm18TimerRoulette = true;
		// The initializer copies the field values as they stand when Start runs; totalBetLabel and
		// betChips come from the base class. Assigning another object to one of these fields later
		// does not reach the table. 18 gives numbers 1..18 with 19 as double zero, and the level
		// name makes the table ignore server events while another scene is loaded.
		table = new SpAmTable(this, this, 18, "SpecialAmRoulette18Timer")
		{
			balanceLabel = balanceLabel, totalBetLabel = totalBetLabel, winLabel = winLabel, previousResultsLabel = previousResultsLabel,
			playerIDLabel = playerIDLabel, hid = hid, alert = alert, TimerLabel = TimerLabel, clearButton = clearButton, rebetButton = rebetButton,
			RefreshButton = RefreshButton, betChips = betChips, ChipObj = ChipObj, clipSound = clipSound, SpinSounds = SpinSounds,
			bingoAtlas = otherScript.GetComponent<BingoAtlas>()
		};
		// Worked: the ring turns yellow at second 35 (60 − 35 = 25), turns red and closes bets at
		// 50, the bets go out at 54, and at 60 the countdown stops on "Time Left: 0". Each tick
		// the lambda hands the stopwatch's whole seconds to the network manager.
		table.UseTimer(54, 60, 50, (nm, v) => nm.setWlgLucky36TimerValue(v));
		table.Start(OnGameMoveResponse);
	}

	private void FixedUpdate()
	{
		// The table returns at once unless it is in timer mode and the network manager's waitFlag
		// is set.
		table.FixedUpdate();
	}

	public void AddChip2()
	{
		// The second argument is the 1-based index into betChips, so these eight methods need at
		// least eight buttons; the chosen button is enlarged and disabled.
		table.AddChip(2, 1);
	}

	public void AddChip5()
	{
		table.AddChip(5, 2);
	}

	public void AddChip10()
	{
		table.AddChip(10, 3);
	}

	public void AddChip50()
	{
		table.AddChip(50, 4);
	}

	public void AddChip100()
	{
		table.AddChip(100, 5);
	}

	public void AddChip500()
	{
		table.AddChip(500, 6);
	}

	public void AddChip1k()
	{
		table.AddChip(1000, 7);
	}

	public void AddChip5k()
	{
		table.AddChip(5000, 8);
	}

	public override void AddSFSBetObject(int _betType, string _betPos, Vector3 _betPosition, ref Collider _betCollider, int _minBet, int _maxBet)
	{
		// The spot's world position is not passed on; the table places the chip at the collider's
		// bounds centre.
		table.AddSFSBetObject(_betType, _betPos, ref _betCollider, _minBet, _maxBet);
	}

	public void RemoveBet(int _betType, string _betPos)
	{
		table.RemoveBet(_betType, _betPos);
	}

	public override void SendBetDetails()
	{
		table.SendBetDetails();
	}

	protected override void OnGameMoveResponse(BaseEvent evt)
	{
		table.OnGameMoveResponse(evt);
	}

	/// <summary>
	/// Called by the wheel once it has stopped and shown the number.
	/// </summary>
	public override void CheckIfWheelHasStop()
	{
		// Passing true puts the shown number on the results strip at once; the timer table then
		// hides the settled chips until Rebet shows them.
		table.CheckIfWheelHasStop(true);
	}

	public void Rebet()
	{
		table.Rebet();
	}

	public void ClearAllBet()
	{
		table.ClearAllBet();
	}

	protected override void ClearAllBetOnTable()
	{
		table.ClearAllBetOnTable();
	}

	public void RefreshChips()
	{
		table.RefreshChips();
	}

	public void LevelSelect()
	{
		// Passes the same handler that Start registered, so the listener is removed once the room
		// is left.
		table.LevelSelect(OnGameMoveResponse);
	}

	public void ShowTweenLabel(string label)
	{
		table.ShowTweenLabel(label);
	}

	public double getDBalance()
	{
		return table.getDBalance();
	}

	public override double BetAmt()
	{
		// The amount of the selected chip; it is 0 until a chip method has run.
		return table.betAmt;
	}

	public override bool BIsTableMaxBetLimit()
	{
		// Reads the inherited flag, not a value kept by the table.
		return bIsTableMaxBetLimit;
	}

	public override bool BIsWheelRotating()
	{
		return table.BIsWheelRotating();
	}

	public override void StartWheelRotation()
	{
		// Runs before the ball gets velocity: the close camera stops tracking the ball, and the
		// ball restarts from the pose captured in Start.
		GetComponent<SpAm18TimerCloseCam>().m_bGetBallPos = false;
		ballPosition.position = baseBallPosition;
		ballPosition.rotation = Quaternion.identity;
		ballManager.OnBallAddVelocity();
		baseWheel.StartRotating();
	}

	public void DestFinalWheelPosition(int result)
	{
		// The table calls this right after StartWheelRotation with the server's result, so the
		// inner wheel and the ball receive the same pocket.
		innerWheel.SetResult(result);
		ballManager.SetPosition(result);
	}

	public void LookAtBall()
	{
		GetComponent<SpAm18TimerCloseCam>().SetCamPosition();
	}

	public void ClearResult()
	{
		results.ClearBet();
	}

	public string ShownResult
	{
		// The table prepends this to the results strip, which shows the newest six.
		get { return results.previewsResult; }
	}
}
