using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Responsible for placing bets on the Wheel of Riches table. There are numerous of these objects on
/// table; the object name is the bet position.
/// </summary>
public class WheelOfRichesBetRegion : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IBetRegion
{
    /// <summary>
    /// Bet type on the region
    /// </summary>
    public enum BetType { NONE, STRAIGHT, OTHER };

    /// <summary>
    /// Colour of a number on the wheel and the table
    /// </summary>
    public enum NumberColor { RED, YELLOW, CYAN, PINK };

    public BetType betType;
    public NumberColor betColor;

    public int maxBetLimit;
    public int minBetLimit;

    WheelOfRichesLogic gameLogic = null;
    string betPos;

    /// <summary>
    /// Gets bet type integer value
    /// </summary>
    public int BetTypeNumber { get { return (int)betType; } }

    /// <summary>
    /// Gets Bet Position string value
    /// </summary>
    public string BetPos { get { return betPos; } }

    public double getTotalBetAmount()
    {
        return gameLogic.getTotalBetAmount(this);
    }

    void Awake()
    {
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<WheelOfRichesLogic>();
        betPos = gameObject.name;
    }

    void Start()
    {
        gameLogic.OnBetRegionCreated(this);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        GlobalToolTip.instance.showToolTip(this, (int)betType, betPos, eventData.position);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        GlobalToolTip.instance.hideToolTip();
    }

    /// <summary>
    /// A left click places the selected chip, a right click takes the bet off; the logic checks the rest.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            gameLogic.RemoveBet((int)betType, betPos);
        }
        else
        {
            gameLogic.AddSFSBetObject(this);
            GlobalToolTip.instance.showToolTip(this, (int)betType, betPos, eventData.position);
        }
    }
}
