/*
 * Runs the lobby header. It shows the player's name and chip balance from the tagged
 * NetworkManager and updates the balance when the server sends a "refreshChips" extension
 * response. It also drives hover animations on two buttons found by name. Awake finds the buttons
 * before Start connects to the network manager, and OnDestroy removes the listener that Start
 * adds.
 */
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Core;

public class Lobby : MonoBehaviour
{
    private NetworkManager networkManager;

    public Text playerName;
    public Text realChips;

    private SmartFox sfxServer;

    private GameObject icon;
    private GameObject icon1;  // New icon for hover interaction

    // Start is called before the first frame update
    void Start()
    {
        // Needs a scene object tagged "NetworkManager" that carries this component; without it
        // this line throws and the rest of Start does not run.
        networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
        sfxServer = networkManager.SfxServer;
        sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        playerName.text = networkManager.userID ?? "";
        realChips.text = networkManager.DRealChips.ToString() ?? "";
    }
    void OnDestroy()
    {
        if (sfxServer != null)
        {
            sfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
        }
    }
    private void OnGameMoveResponse(BaseEvent evt)
    {
        string cmd = (string)evt.Params["cmd"];
        SFSObject resObj = (SFSObject)evt.Params["params"];

        // The chip value is read again from NetworkManager, not from the response params.
        if (cmd == "refreshChips")
        {
            realChips.text = networkManager.DRealChips.ToString() ?? "";
        }
    }
    public void Exit()
    {
        // Send Logout from the room and disconnect the connection
        networkManager.OnApplicationQuit();

        Application.Quit();
    }

    void Awake()
    {
        icon = GameObject.Find("BtnTop");    // Assuming your top-right button is named "BtnTop"
        icon1 = GameObject.Find("BtnTop1");  // Assuming your second top-right button is named "BtnTop1"
    }

    /// <summary>
    /// Each hover handler sets the Animator bool "PointerEnter" on its button, so Awake must have
    /// found the button by name.
    /// </summary>
    public void OnHoverEnter()
    {
        icon.GetComponent<Animator>().SetBool("PointerEnter", true);
    }

    public void OnHoverExit()
    {
        icon.GetComponent<Animator>().SetBool("PointerEnter", false);
    }


    public void OnHoverEnter1()
    {
        icon1.GetComponent<Animator>().SetBool("PointerEnter", true);
    }

    public void OnHoverExit1()
    {
        icon1.GetComponent<Animator>().SetBool("PointerEnter", false);
    }

}
