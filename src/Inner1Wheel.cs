using UnityEngine;
using UnityEngine.UI;

public class Inner1Wheel : MonoBehaviour
{

    public string m_sResult2;

    public TripleWheelGameLogic m_oGameLogicScript;


    // Use this for initialization
    void Start()
    {
        m_oGameLogicScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<TripleWheelGameLogic>();
    }

    //To Detect if inner wheel reaches the result 
    void OnTriggerEnter(Collider col)
    {
        // Sets the inner1 flag only when this is the inner1 target, the collider is named
        // m_sResult2 and rotation is stopping.
        if (gameObject.name == "inner1target" && col.gameObject.name == m_sResult2 && m_oGameLogicScript.StopRotation)
        {
            m_oGameLogicScript.ShowInner1wheelResult = true;
        }
    }
}
