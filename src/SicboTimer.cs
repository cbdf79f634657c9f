/*
 * Draws the round countdown as a radial overlay and a seconds label. It reads GameTime and zone
 * offsets from the GameController's game logic and colours the overlay green, yellow, then red as
 * time runs out.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class SicboTimer : MonoBehaviour
{
    public Image overlay;
    public Text lblTimeLeft;

    SicBoBetRegionGameLogicTimer gamelogic;


    private int redzonetime;
    private int yellowzonetime;

    private bool IsTimerEnabled { get { return overlay.enabled; } }

    void Awake()
    {
        gamelogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<SicBoBetRegionGameLogicTimer>();
    }

    void Start()
    {
    }

    public void UpdateClockTime(int timeElapsed)
    {        

        if (!IsTimerEnabled)
        {
            return;
        }

        int gametime = gamelogic.GameTime;
        // With GameTime 30 and 12 s elapsed the fill is 0.6 and the label shows "18"; the label
        // never goes below "00".
        overlay.fillAmount = 1 - (((float)timeElapsed) / gametime);

        lblTimeLeft.text = Mathf.Max(0, gametime-timeElapsed).ToString("00");
        
        if (timeElapsed < yellowzonetime)
        {
            overlay.color = Color.green;
        }
        else if (timeElapsed < redzonetime)
        {
            overlay.color = Color.yellow;
        }
        else
        {
            overlay.color = Color.red;
        }
    }

    /// <summary>
    /// Must run before UpdateClockTime; until then both boundaries are 0 and the overlay is red.
    /// With GameTime 30, red offset 5 and yellow offset 10, red starts at 25 s and yellow at 15 s;
    /// offset signs are ignored.
    /// </summary>
    public void SetZoneTime()
    {
        redzonetime = gamelogic.GameTime - Mathf.Abs(gamelogic.RedZoneOffset);
        yellowzonetime = redzonetime - Mathf.Abs(gamelogic.YellowZoneOffset);
    }

    public void SetTimerEnabled(bool enabled)
    {
        // The overlay's enabled state stands for the whole timer, so the label is toggled together
        // with it.
        if (IsTimerEnabled != enabled)
        {
            overlay.enabled = enabled;
            lblTimeLeft.enabled = enabled;
        }
    }
}
