/*
 * Tells the game controller the third result was reached when the object named inner0target
 * touches the collider named in m_sResult3 while StopRotation is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inner0Wheel : MonoBehaviour {

    public string m_sResult3;

    public TripleWheelGameLogic m_oGameLogicScript;


    // Use this for initialization
    void Start() {
        m_oGameLogicScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<TripleWheelGameLogic>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (gameObject.name == "inner0target" && col.gameObject.name == m_sResult3 && m_oGameLogicScript.StopRotation)
        {
            m_oGameLogicScript.ShowInner0wheelResult = true;

        }
    }
}
