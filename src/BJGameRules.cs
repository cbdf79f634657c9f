/*
 * Forwards the rules panel's close action to the game controller, found by its GameController tag
 * in Start.
 */
using UnityEngine;

public class BJGameRules : MonoBehaviour {
    private BJGameLogic gameLogic;
    void Start() {
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<BJGameLogic>();
    }

    public void CloseGameRules() {
        gameLogic.HideGameRules();
    }
}
