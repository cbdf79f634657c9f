/*
 * Turns a tap on one table bet spot into an add or remove request on the shared CRGameLogic.
 * OnClick runs a chain of guard checks and then adds a bet. If Update has flagged the current
 * touch as a long press, OnClick removes a bet instead. RCRemoveBet runs the same guards but
 * always removes. The game logic identifies the spot by its bet type number and its GameObject
 * name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CRAllBets : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public enum BetType
	{
		OTHER,
		STRAIGHT,
		SPLIT,
		STREET,
		CORNER,
		ZERO,
		LINE,
		DOZEN,
		COLUMN,
		COLORUP
	}

	public BetType betType;

	public int maxBetLimit;

	public int minBetLimit;

	public bool bIsRed = true;

	private CRGameLogic gameLogic;

	private string betPos;

	public Collider thisCollider;

	private bool m_bPressed;

	private bool m_bRemoveBet;

	private float m_fTimer;

	private void Awake()
	{
		gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<CRGameLogic>();
	}

	private void Start()
	{
		betPos = base.gameObject.name;
		// A threshold of 1 means only fully opaque pixels of the spot's image receive pointer
		// hits, so transparent areas of overlapping spots do not take each other's taps.
		GetComponent<Image>().alphaHitTestMinimumThreshold = 1f;
	}

	private void OnMouseDown()
	{
	}

	public void OnClick()
	{
		if (gameLogic.autowaittime)
		{
			return;
		}
		if (gameLogic.isWheelRotating)
		{
			gameLogic.ShowTweenLabel("Please wait");
			return;
		}
		if (gameLogic.isRefreshChips)
		{
			gameLogic.ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		if (gameLogic.rebetButton.active)
		{
			gameLogic.Rebet();
			gameLogic.ClearAllBet();
		}
		if (gameLogic.getDBalance() <= 0.0)
		{
			gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
		}
		if (gameLogic.BetAmt() == 0.0)
		{
			gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
		}
		else
		{
			// Update sets m_bRemoveBet after a 0.5 second hold and does not clear it when the
			// touch ends, so the click fired at release still sees it; it resets only when the
			// next touch begins.
			if (m_bRemoveBet)
			{
				gameLogic.RemoveBet((int)betType, betPos);
				return;
			}
			if (gameLogic.BIsWheelRotating() || gameLogic.BIsTableMaxBetLimit())
			{
				return;
			}
			gameLogic.AddSFSBetObject((int)betType, betPos, base.transform.position, minBetLimit, maxBetLimit);
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
	}

	public void OnPointerExit(PointerEventData eventData)
	{
	}

	private void Update()
	{
		if (Input.touchCount <= 0)
		{
			return;
		}
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			m_bPressed = true;
			m_bRemoveBet = false;
		}
		if (touch.phase == TouchPhase.Ended)
		{
			m_bPressed = false;
			m_fTimer = 0f;
		}
		if (m_bPressed)
		{
			m_fTimer += Time.deltaTime;
			// The hold threshold works out to roughly 30 frames of holding the first touch at 60
			// frames per second.
			if (m_fTimer >= 0.5f)
			{
				m_bRemoveBet = true;
			}
		}
	}

	private IEnumerator TurnOffCollider()
	{
		yield return new WaitForSeconds(1f);
		thisCollider.enabled = false;
	}

	[ContextMenu("ChangeLabel")]
	private void ChangeLabel()
	{
		GetComponentInChildren<Text>().text = base.gameObject.name;
	}

	public void RCRemoveBet()
	{
		if (gameLogic.autowaittime)
		{
			return;
		}
		if (gameLogic.isWheelRotating)
		{
			gameLogic.ShowTweenLabel("Please wait");
			return;
		}
		if (gameLogic.isRefreshChips)
		{
			gameLogic.ShowTweenLabel("Accept Refresh Amount");
			return;
		}
		// Unlike OnClick, a pending rebet blocks the removal with a message instead of being
		// applied.
		if (gameLogic.rebetButton.active)
		{
			gameLogic.ShowTweenLabel("Please Click on Replay button");
			return;
		}
		if (gameLogic.getDBalance() <= 0.0)
		{
			gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
		}
		if (gameLogic.BetAmt() == 0.0)
		{
			gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
		}
		else
		{
			gameLogic.RemoveBet((int)betType, betPos);
		}
	}
}
