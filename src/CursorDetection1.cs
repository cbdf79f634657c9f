/*
 * Unity component that only stores a result string and a game-logic reference.
 */
using UnityEngine;

public class CursorDetection1 : MonoBehaviour
{
    public string m_sResult1;
    public DCGameLogic m_oGameLogicScript;
}
