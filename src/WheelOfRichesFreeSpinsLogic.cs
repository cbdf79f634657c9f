using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The free-spins screen of Wheel of Riches: announces the spins won on the free-spin segment, then
/// hands them to the logic, which plays them; each free spin's result is written on it.
/// </summary>
public class WheelOfRichesFreeSpinsLogic : MonoBehaviour
{
    public Text freeSpinsLabel;
    public Text freeSpinsResultLabel;

    private WheelOfRichesLogic gameLogic;

    void Awake()
    {
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<WheelOfRichesLogic>();
    }

    /// <summary>
    /// Activating shows the spins won for 3 seconds, then OnFreeSpinsStop starts them; deactivating
    /// only clears the screen.
    /// </summary>
    public void ActivateFreeSpins(bool bActive, int spinsCount)
    {
        if (bActive)
        {
            freeSpinsLabel.text = "Free Spins: " + spinsCount;
            StartCoroutine(ShowFreeSpins(spinsCount));
        }
        else
        {
            freeSpinsLabel.text = "";
        }
    }

    private IEnumerator ShowFreeSpins(int spinsCount)
    {
        yield return new WaitForSeconds(3f);
        gameLogic.OnFreeSpinsStop(spinsCount);
    }

    public void SetFreeSpinsResult(int result, double winAmount, int spinsRemaining)
    {
        freeSpinsResultLabel.text = "Result: " + result + "  Win: " + winAmount + "  Remaining: " + spinsRemaining;
    }
}
