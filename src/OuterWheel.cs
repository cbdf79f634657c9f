using UnityEngine;
using UnityEngine.UI;

//This script is attached to the Outer Target object and used for detecting the Result on Outer Wheel 
public class OuterWheel : MonoBehaviour {

    public string m_sResult1;
    public TripleWheelGameLogic m_oGameLogicScript;
    //Called beforefirst frame
    void Start()
    {
        m_oGameLogicScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<TripleWheelGameLogic>();
    }

    //Used for detecting if wheel stops in Right GameObject.
    void OnTriggerEnter(Collider col)
    {
        // Requires the target's own name as well, so the same script on another object never
        // reports the outer result.
        if (gameObject.name == "outertarget" && col.gameObject.name == m_sResult1 && m_oGameLogicScript.StopRotation)
        {
            m_oGameLogicScript.ShowOuterwheelResult = true; 
           
        }
    }
}
