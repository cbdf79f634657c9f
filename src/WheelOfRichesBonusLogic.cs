using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bonus screen of Wheel of Riches: shows the multiplier won on the bonus segment, then hands
/// the round back to the logic, which settles the win.
/// </summary>
public class WheelOfRichesBonusLogic : MonoBehaviour
{
    public Text bonusLabel;

    private WheelOfRichesLogic gameLogic;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Awake()
    {
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<WheelOfRichesLogic>();
    }

    public void SetBonusValue(string value)
    {
        bonusLabel.text = "Bonus: x" + value;
    }

    /// <summary>
    /// The bonus is shown for 3 seconds; SetWinAmount then settles the round and closes this screen.
    /// </summary>
    public void ActivateBonus(bool bActive)
    {
        if (bActive)
        {
            StartCoroutine(ShowBonus());
        }
    }

    private IEnumerator ShowBonus()
    {
        yield return new WaitForSeconds(3f);
        gameLogic.SetWinAmount();
    }
}
