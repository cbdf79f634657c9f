/*
 * Handles a click on a bet control for a numbered table: when the right mouse button went down
 * this frame and the game logic's table1 control is interactable, table 1 logs that its bet was
 * removed, and other table values do nothing. Awake finds the game logic by tag and Start finds
 * the network manager by tag.
 */
using UnityEngine;

public class BingoAllBets : MonoBehaviour
{
    NetworkManager networkManager;
    BingoGameLogic gameLogic;
    public int table;

    void Awake()
    {
        gameLogic = GameObject.FindGameObjectWithTag("GameController").GetComponent<BingoGameLogic>();
    }

    // Start is called before the first frame update
    void Start()
    {
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
    }

    public void OnClick()
    {
        // GetMouseButtonDown(1) is true only in the frame the right button is pressed.
        if (Input.GetMouseButtonDown(1))
        {
            if (gameLogic.table1.interactable == true)
            {
                switch (table)
                {
                    case 1://table 1
                        if (gameLogic.table1.interactable == true)
                        {
                            Debug.Log("Table one bet Removed");
                        }
                        break;

                    default:
                        break;
                }
            }
        }
    }
}
