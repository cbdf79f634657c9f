/*
 * Unity component that only stores a result string and a game-logic reference.
 */
using UnityEngine;

public class CursorDetection2 : MonoBehaviour
{
    public string m_sResult2;
    public DCGameLogic m_oGameLogicScript;
}
