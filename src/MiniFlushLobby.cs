/*
 * Lobby screen for MiniFlush. On Start it subscribes to SmartFox extension responses and
 * NetworkManager balance updates, then asks the server for the table list every ten seconds. Each
 * table-list reply rebuilds one TableIds row per table; shortly after, each row asks the lobby to
 * select its table, which stores the table on the NetworkManager and loads a scene. Other replies
 * can load the MiniFlush room, refresh the chip label, record a public table id or leave to the
 * main menu, and every scene change also calls reset to detach the handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MiniFlushLobby : MonoBehaviour
{
    private string publicTableId = "";
    private NetworkManager networkManager;
    public Text playerName;
    public Text realChips;
    double double_dBalance;
    double dBalance;
    double fractdBalance;
    bool rcSentFlag;
    private SmartFox sfxServer;


    public GameObject gameScreen;
    GameObject icon;


    /// <summary>
    /// Copied from the static NetworkManager.tableid when this component is created, so later
    /// changes to the static are not reflected here.
    /// </summary>
    private string tableid = NetworkManager.tableid;
    public GameObject tableContent;
    private List<GameObject> tableContentList = new List<GameObject>();
    public GameObject playerinfo;
    public GameObject content;

    public GameObject playerViewer;
    List<GameObject> playerList = new List<GameObject>();

    bool flag;

    private TableDetails[] tableList;

    void Awake()
    {
        icon = GameObject.Find("BtnTop");
    }

    void Start()
    {
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        networkManager.OnRealChipsUpdated += onRealChipsUpdated;
        playerName.text = networkManager.userID ?? "";
        realChips.text = networkManager.BalanceChips;
        // Repeats every 10 seconds after a 0.1 second delay until leaveGameScreen cancels it; each
        // reply rebuilds the whole list.
        InvokeRepeating("sendTablesRequest", 0.1f, 10f);
    }

    public void OnHoverEnter()
    {
        icon.GetComponent<Animator>().SetBool("PointerEnter", true);
    }

    public void OnHoverExit()
    {
        icon.GetComponent<Animator>().SetBool("PointerEnter", false);
    }

    public void onRealChipsUpdated(string balance)
    {
        realChips.text = balance;
    }

    void displayTables()
    {
        resetTablesList();
        for (int i = 0; i < tableList.Length; i++)
        {
            TableDetails tbl = tableList[i];
            GameObject g = Instantiate(tableContent, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            g.transform.SetParent(content.transform, false);
            g.GetComponent<TableIds>().Init(tbl);
            tableContentList.Add(g);
        }
        // The rows are created this frame; the short realtime wait lets them run Start, where
        // TableIds finds this lobby, before openTableRequest uses it.
        StartCoroutine(delayInOpeningTable());
    }

    IEnumerator delayInOpeningTable()
    {
        yield return new WaitForSecondsRealtime(0.05f);
        for (int i = 0; i < tableList.Length; i++)
        {
            // Each row calls back into selectedTable in list order, and each call overwrites the
            // table stored on the NetworkManager.
            tableContentList[i].GetComponent<TableIds>().openTableRequest();
        }
    }
    IEnumerator GetBalance()
    {
        float time = 0.0f;

        yield return new WaitForSeconds(0.01f);

        time += Time.deltaTime;
        double_dBalance = networkManager.DRealChips;

        // Two integer digits and two decimals, so 5.5 shows as "05.50".
        realChips.text = string.Format("{0:00.00}", double_dBalance) ?? "";
    }
    void sendTablesRequest()
    {
        // Send Request
        SFSObject obj = new SFSObject();
        Debug.LogError(GetType().Name + " - [R83] Sending Table Request");
        flag = false;
        if (!flag)
        {
            // Sent to the last joined room; the reply comes back as E83 through
            // OnGameMoveResponse.
            sfxServer.Send(new ExtensionRequest("R83", obj, sfxServer.LastJoinedRoom));
            flag = true;
        }
    }
    void sendJoinTableRequest(string selectedTableId)
    {
        int keyPosition = 16;
        // Comma-separated payload: the table id, -1, the fixed key position 16, -1 and the shown
        // player name.
        string md = selectedTableId + "," + "-1" + "," + keyPosition + "," + "-1" + "," + playerName.text;
        Debug.LogError(GetType().Name + "[RC] Sending Join table as Observer " + md);
        SFSObject requestobj = new SFSObject();
        requestobj.PutUtfString("md", md);
        rcSentFlag = true;
        sfxServer.Send(new ExtensionRequest("RC", requestobj, sfxServer.LastJoinedRoom));
    }

    void setSelectedTabledId(string selectedTableId)
    {
        Debug.Log("lobby table id is :" + selectedTableId);
        networkManager.TableId = selectedTableId.Trim();
        // Parses the untrimmed id, so a non-numeric id throws, and an id that is absent from
        // tableList stores null as SelectedTable.
        TableDetails obj = getTableObjById(int.Parse(selectedTableId));
        networkManager.SelectedTable = obj;
    }
    public void leaveGameScreen()
    {
        CancelInvoke("sendTablesRequest");
        // The order is: leave the room, request a chip refresh, load the main menu, then detach
        // the handlers so the shared SmartFox client and the NetworkManager event no longer call
        // into this object.
        sfxServer.Send(new LeaveRoomRequest());

        Debug.LogError($"Leave Game Screen - Current Scene: {SceneManager.GetActiveScene().name}");
        sfxServer.Send(new ExtensionRequest("getchips", new SFSObject()));
        SceneManager.LoadScene("MainMenu");

        reset();
    }
    void reset()
    {
        // Listeners must be removed with the same method references that Start added.
        sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        networkManager.OnRealChipsUpdated -= onRealChipsUpdated;
    }
    public void openGameScreen()
    {
        SceneManager.LoadScene("MiniFlushLobby");
        reset();
    }

    void handleGameMoveResponse(ISFSObject dataobj)
    {
    }
    void handleE83Response(ISFSObject dataobject)
    {
        // The rtd string is a bare JSON array; wrapping it as the Items field gives
        // JsonHelper.FromJson an object to read. For example, [{"id":1}] becomes
        // {"Items":[{"id":1}] }.
        string json = "{\"Items\":" + dataobject.GetUtfString("rtd") + " } ";
        Debug.LogWarning("[E83] Response - \n" + json);
        tableList = JsonHelper.FromJson<TableDetails>(json);
        displayTables();
    }
    void handledE105Response(ISFSObject dataobject)
    {
        Debug.Log("called lobby 105 response");
        leaveGameScreen();
    }
    void OnGameMoveResponse(BaseEvent evt)
    {
        // cmd selects the handler and params carries its data; unknown commands fall to default
        // and are ignored.
        string cmd = (string)evt.Params["cmd"];
        ISFSObject dataObj = (SFSObject)evt.Params["params"];
        switch (cmd)
        {
            case "E307": { handleGameMoveResponse(dataObj); break; }
            case "E83": { handleE83Response(dataObj); break; }
            case "E105": { handledE105Response(dataObj); break; }
            case "CON": { loadRoom(); break; }
            case "refreshChips": { realChips.text = networkManager.DRealChips.ToString(); break; }
            case "TL":
                {
                    // Only the first PUBLIC id is kept, and it is written to the static
                    // NetworkManager.tableid; an empty array throws here.
                    string[] publicTableIds = dataObj.GetUtfStringArray("PUBLIC");
                    publicTableId = publicTableIds[0];
                    NetworkManager.tableid = publicTableId;
                    break;
                }
            default: { break; }
        }
    }

    public void selectedTable(string selectedTableId)
    {
        setSelectedTabledId(selectedTableId);
        openGameScreen();
    }

    public void displayPlayersList(TableDetails obj)
    {
        resetPlayerInfo();
        // Records are separated by '|' and fields by '`' in the order name, numeric status, seat
        // position. For example, "A`2`3" shows name A, status Active and position 3. Missing
        // trailing fields stay blank, and a non-numeric status throws.
        string[] cplayers = obj.currentPlayersDetails.Split('|');
        if (cplayers.Length == 0)
            return;
        for (int i = 0; i < cplayers.Length; i++)
        {
            string[] cp = cplayers[i].Split('`');
            string curPlayerName = "";
            string status = "";
            string position = "";

            if (cp.Length >= 1)
            {
                curPlayerName = cp[0];
                curPlayerName = curPlayerName.Trim();
            }
            if (cp.Length >= 2)
            {
                status = cp[1].Trim();
                status = TableDetails.getStatusName(int.Parse(status));
            }
            if (cp.Length > 2)
            {
                position = cp[2].Trim();
            }

            GameObject g = Instantiate(playerinfo, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            g.transform.SetParent(playerViewer.transform, false);

            g.transform.Find("playername").GetComponent<Text>().text = curPlayerName;
            g.transform.Find("position").GetComponent<Text>().text = position;
            g.transform.Find("status").GetComponent<Text>().text = status;
            playerList.Add(g);
        }
    }
    void resetTablesList()
    {
        foreach (GameObject cg in tableContentList)
        {
            Destroy(cg);
        }
        tableContentList.Clear();
    }

    void resetPlayerInfo()
    {
        foreach (GameObject cg in playerList)
        {
            Destroy(cg);
        }
        playerList.Clear();
    }

    public void Exit()
    {
    }
    public void loadRoom()
    {
        Debug.Log("loading MiniFlush Room");
        SceneManager.LoadScene("MiniFlush");
        reset();
    }

    /// <summary>
    /// Linear search that returns null when no table has that id; tableList must already have been
    /// set by an E83 reply.
    /// </summary>
    public TableDetails getTableObjById(int id)
    {
        for (int i = 0; i < tableList.Length; i++)
        {
            if (tableList[i].id == id)
            {
                return tableList[i];
            }
        }
        return null;
    }
}
