/*
 * Chip button whose click sends ChipValue to the CasinoWarLogic on the object tagged
 * GameController, placing it on the selected bet region; hovering toggles an Animator bool.
 */
using UnityEngine;

public class CWChip : MonoBehaviour
{
    public double ChipValue;

    private CasinoWarLogic gameLogic;

    // Use this for initialization
    void Start()
    {
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<CasinoWarLogic>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClicked()
    {
        gameLogic.OnChipClicked(ChipValue);
    }

    public void OnMouseHover(bool hover)
    {
        GetComponent<Animator>().SetBool("MouseHover", hover);
    }
}
