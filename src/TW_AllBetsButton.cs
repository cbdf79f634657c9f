/*
 * Turns a click on a table area into placing or removing a bet, passing the bet type and the
 * GameObject's name to TW_GameLogic. A click is blocked with an alert while a refresh amount is
 * pending or while no chip is chosen. Holding Shift turns the click into a removal. RemoveBet is
 * the separate removal path, and it checks the spinning wheel first.
 */
using UnityEngine;
using UnityEngine.UI;

public class TW_AllBetsButton : MonoBehaviour
{
    public bool bIsRed = true;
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

    TW_GameLogic gameLogic;
    string betPos;
    Collider thisCollider;
    Button thisButton;

    void Awake()
    {
        // The scene must hold a GameObject named GameLogic with a TW_GameLogic component.
        gameLogic = GameObject.Find("GameLogic").GetComponent<TW_GameLogic>();
    }
    void Start()
    {
        // The object's name is used as the bet position key, so renaming a bet area changes what
        // is sent to the game logic.
        betPos = gameObject.name;
        thisCollider = GetComponent<Collider>();
        thisButton = GetComponent<Button>();
        thisButton.onClick.AddListener(() =>
        {
            OnClick();
        });

    }

    public void OnClick()
    {
        if (gameLogic.isRefreshChips)               // ******* Logic to stop adding chips while the timer is running 
        {
            AlertManager.Instance.ShowAlert(AlertManager.AlertTypeEnum.Normal,Constraints.AlertTitle,Constraints.Accept_Refresh_Amount_ALERT);
            return;
        }

        if (gameLogic.BetAmt() == 0)                // ******* Logic to stop adding chips if chip value is Zero 
        {
            AlertManager.Instance.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Please_Select_A_Chip_ALERT);
            return;
        }

        if ((Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)))      // This is for web
        {
            Debug.Log("remove");
            gameLogic.RemoveBet((int)betType, betPos);
            return;
        }
        // Returns silently, with no alert, while the wheel spins or once the table limit has been
        // reached.
        if (gameLogic.BIsWheelRotating() || gameLogic.BIsTableMaxBetLimit())
        {
            return;
        }
        // The limit passed on is three times maxBetLimit; for example, 100 becomes 300.
        gameLogic.AddSFSBetObject((int)betType, betPos, transform.position, ref thisCollider, maxBetLimit*3);        //         ADD SFS OBJECTS

    }

    /// <summary>
    /// Runs the same checks as OnClick, except that a spinning wheel is checked first and shows the
    /// please-wait alert.
    /// </summary>
    public void RemoveBet()                                                                 // Called from Mobile
    {
        if (gameLogic.BIsWheelRotating())
        {
            AlertManager.Instance.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.PLEASE_WAIT_ALERT);
            return;
        }
        if (gameLogic.isRefreshChips)                                                       // ******* Logic to stop removing chips while the timer is running 
        {
            AlertManager.Instance.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Accept_Refresh_Amount_ALERT); 
            return;
        }
        if (gameLogic.BetAmt() == 0)                                                        // ******* Logic to stop removing chips if chip value is Zero 
        {
            AlertManager.Instance.ShowAlert(AlertManager.AlertTypeEnum.Normal, Constraints.AlertTitle, Constraints.Please_Select_A_Chip_ALERT);
            return;
        }
        gameLogic.RemoveBet((int)betType, betPos);
    }

    /// <summary>
    /// Editor helper on the component's context menu that copies the object's name into its child
    /// Text label.
    /// </summary>
    [ContextMenu("ChangeLabel")]
    void ChangeLabel()
    {
        gameObject.transform.GetComponentInChildren<Text>().text = gameObject.name;
    }
}
