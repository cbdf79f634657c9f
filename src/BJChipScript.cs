using UnityEngine;

/// <summary>
/// A betting chip button that passes its value to the blackjack controller.
/// </summary>
public class BJChipScript : MonoBehaviour
{
    public double ChipValue;

    BJGameLogic gameLogic;

    // Start is called before the first frame update
    void Start()
    {
        // Needs one object tagged GameController carrying BJGameLogic, or clicks fail.
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<BJGameLogic>();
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
