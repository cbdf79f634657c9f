/*
 * A chip-value button that, once Start has found BetRegionGameLogic, sends its ChipValue to
 * SelectChip when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class BetRegionChipScript : MonoBehaviour
{
    public enum CHIP_TYPE { NONE = 0}

    public double ChipValue;

    private BetRegionGameLogic gameLogic;

    private bool enabled;

    // Start is called before the first frame update
    void Start()
    {
        this.IsEnabled = true;
        this.gameLogic = GameObject.FindWithTag("GameController").GetComponent<BetRegionGameLogic>();
    }

    public void OnClick()
    {
        this.gameLogic.SelectChip(this.ChipValue);
    }

    /// <summary>
    /// Setting this also sets the Button's interactable flag, so the stored flag and the button
    /// stay in step.
    /// </summary>
    public bool IsEnabled
    {
        get { return this.enabled; }
        set
        {
            this.enabled = value;
            this.GetComponent<Button>().interactable = value;
        }
    }
}
