/*
 * Abstract Unity component that holds the NetworkManager reference and requires each subclass to
 * handle server extension responses in OnGameMoveResponse.
 */
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine;

public abstract class CGameManager : MonoBehaviour
{

    protected NetworkManager networkManager;
    
    protected abstract void OnGameMoveResponse(BaseEvent evt);
}
