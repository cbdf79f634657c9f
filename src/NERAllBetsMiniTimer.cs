/*
 * Turns one bet area on the roulette table into a clickable spot that forwards bets to the
 * NERGameLogicMiniTimer found at Awake by the GameController tag. OnClick and RCRemoveBet run the
 * same guards against the game logic's state (wheel rotating, refresh pending, bets accepted, chip
 * chosen) before placing or removing a bet. The GameObject's name serves as the bet position key.
 * Update times a held touch and raises a remove flag that the next OnClick reads, so a long press
 * turns a click into a removal. Pointer enter and exit show and hide the game logic's tooltip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine.EventSystems;

[System.Serializable]

/// <summary>
/// NER all bets mini timer.
/// </summary>
public class NERAllBetsMiniTimer : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// The type of the bet.
    /// </summary>
    public BetType betType;

    /// <summary>
    /// The max bet limit.
    /// </summary>
    public int maxBetLimit, minBetLimit;

    /// <summary>
    /// The game logic.
    /// </summary>
    NERGameLogicMiniTimer gameLogic;

    /// <summary>
    /// The bet position.
    /// </summary>
    string betPos;

    /// <summary>
    /// The is bet red.
    /// </summary>
    public bool bIsRed = true;

    public Collider thisCollider;

    private bool m_bPressed = false;
///<summary>
/// remove bet flag
///</summary>
    private bool m_bRemoveBet = false;

    private float m_fTimer = 0;
    /// <summary>
    /// The type of the bet.
    /// </summary>
    public enum BetType
    {
        /// <summary>
        /// Values run from OTHER = 0 to NERGHBOUR's 10 in declaration order (STRAIGHT = 1, ZERO =
        /// 5, COLORUP = 9); the int value is what reaches the game logic, so reordering members
        /// changes what is sent.
        /// </summary>
        OTHER = 0, STRAIGHT, SPLIT, STREET, CORNER, ZERO, LINE, DOZEN, COLUMN, COLORUP, NEIGHBOUR
    };

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // An object tagged GameController carrying NERGameLogicMiniTimer must exist when this
        // runs, otherwise this line throws and every handler below has no game logic.
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<NERGameLogicMiniTimer>();
    }


    // Use this for initialization
    void Start()
    {
        // The object's name becomes the position key for every add, remove and tooltip call, so
        // renaming a bet area changes what it bets on.
        betPos = gameObject.name;
        // A threshold of 1 lets only fully opaque pixels of the Image register pointer hits; Unity
        // needs the sprite's texture to be readable for this to work.
        GetComponent<UnityEngine.UI.Image>().alphaHitTestMinimumThreshold = 1;
    }

    //click event triggered from gameobject
    public void OnClick()
    {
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

        if (gameLogic.BetAcceptFlag)
        {
            // With a pending rebet, the click calls Rebet and then ClearAllBet and still goes on
            // through the checks below.
            if (gameLogic.rebetButton.active)
            {
                gameLogic.Rebet();
                gameLogic.ClearAllBet();
            }

            if (gameLogic.getDBalance() <= 0)
            {
                gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
            }

            if (gameLogic.BetAmt() == 0)
            {
                gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
                return;
            }

            // Update sets this after a touch is held for 0.5 s, so a long press removes this
            // area's bet instead of adding one.
            if (m_bRemoveBet)
            {
                gameLogic.RemoveBet((int)betType, betPos);
                return;
            }

            if (gameLogic.BIsWheelRotating() || gameLogic.BIsTableMaxBetLimit())
                return;

            // Neighbour bets pass the whole component; every other type passes the type number,
            // position name, world position and limits.
            if (betType == BetType.NEIGHBOUR)
            {
                gameLogic.AddSFSBetObject(this);
            }
            else
            {
                gameLogic.AddSFSBetObject((int)betType, betPos, transform.position,
                 minBetLimit, maxBetLimit);
            }

        }
        else
        {
            gameLogic.ShowTweenLabel("No More Play Please");
        }
    }

    /// <summary>
    /// Raises the pointer enter event.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        //	Function call from Gamelogic Script.
        if (!gameLogic.rebetButton.active)
        {
            if (betType == BetType.NEIGHBOUR)
			{
                gameLogic.showToolTip ((int)betType, betPos, transform.position, this);
            }
			else
            {
	            gameLogic.showToolTip((int)betType, betPos, transform.position, this);
            }
        }
    }

    /// <summary>
    /// Raises the pointer exit event.
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnPointerExit(PointerEventData eventData)
    {
        gameLogic.hideToolTip();
    }

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch mtouch = Input.GetTouch(0);

            // Touch 0 is read globally, so every bet area instance follows the same finger; Began
            // clears the remove flag, while Ended resets only the timer, leaving the flag set
            // until the next Began.
            if (mtouch.phase == TouchPhase.Began)
            {
                m_bPressed = true;
                m_bRemoveBet = false;
            }

            if (mtouch.phase == TouchPhase.Ended)
            {
                m_bPressed = false;
                m_fTimer = 0;
            }

            if (m_bPressed)
            {
                m_fTimer += Time.deltaTime;
                // At 60 frames per second, about 30 frames of holding reach the 0.5 s mark.
                if (m_fTimer >= .5f)
                    m_bRemoveBet = true;

            }
        }


    }

    IEnumerator TurnOffCollider()
    {
        yield return new WaitForSeconds(1f);
        thisCollider.enabled = false;
    }



    //remove bet on right click

    public void RCRemoveBet()
    {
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

        if (gameLogic.BetAcceptFlag)
        {
            // Unlike OnClick, a pending rebet blocks removal here and only prompts the user.
            if (gameLogic.rebetButton.active)
            {
                gameLogic.ShowTweenLabel("Please click on Replay button");
                return;
            }

            if (gameLogic.getDBalance() <= 0)
            {
                gameLogic.ShowTweenLabel("Insufficient Balance To Place Bet ");
            }


            if (gameLogic.BetAmt() == 0)
            {
                gameLogic.ShowTweenLabel("Please select a Chip before placing bets!");
                return;
            }

            gameLogic.RemoveBet((int)betType, betPos);
        }
    }

    [ContextMenu("ChangeLabel")]
    void ChangeLabel()
    {
        // Copies the object's name, which is also the bet position key, into the child Text; it
        // can be run from the component's context menu in the editor.
        transform.GetComponentInChildren<Text>().text = gameObject.name;
    }
}
