/*
 * A chip button holding a value. Clicking it sends ChipValue to the game logic's SelectChip, which
 * is found in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class SicboBetRegionChipScript : MonoBehaviour
{
    public enum CHIP_TYPE { NONE = 0 }

    public double ChipValue;


    SicboBetRegionGameLogic gameLogic;

    bool enabled;

    // Use this for initialization
    void Start()
    {
        IsEnabled = true;
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<SicboBetRegionGameLogic>();
    }

    /// <summary>
    /// Keeps the flag and the Button's interactable state in step.
    /// </summary>
    public bool IsEnabled
    {
        get { return enabled; }
        set { enabled = value; GetComponent<Button>().interactable = value; }
    }

    public void OnClick()
    {
        gameLogic.SelectChip(ChipValue);
    }
}
