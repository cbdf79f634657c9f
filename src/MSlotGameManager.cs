using Sfs2X;
using Sfs2X.Core;
#if UNITY_5_3_OR_NEWER
using UnityEngine;
using UnityEngine.Networking;
#endif
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Newtonsoft.Json;

public abstract class MSlotGameManager : MonoBehaviour
{
    protected NetworkManager networkManager;
    protected SmartFox sfxServer;
    protected SFSArray allBets;

    protected string betAmount = "betamount";
    protected string bettype = "bettype";

    protected SFSArray cloneArray;

    protected double maxTotalBetLimit;

    protected double minTotalBetLimit;

    protected double totalBetAmt;

    protected abstract void SendBetDetails();

    protected abstract void Start();

    protected abstract void OnGameMoveResponse(BaseEvent evt);
}
