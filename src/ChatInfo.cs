/*
 * Serializable holder for a single chatOn flag, so Unity can serialize it.
 */
using UnityEngine;


[System.Serializable]

public class ChatInfo
{
    public bool chatOn;
}
