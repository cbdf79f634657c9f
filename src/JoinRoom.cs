/*
 * Handles a lobby item click. A rule icon opens that room's rules through GlobalRulePlayer and
 * needs no connection. Any other item asks NetworkManager to join roomName, but only once the
 * server is connected.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoinRoom : MonoBehaviour {

	public string roomName;
	public string testRoomName;
	private NetworkManager networkManager;
	private TableIds tableIds;
    public bool isDisabled;
    public bool isRuleIcon;

	// Use this for initialization
	void Start () {
		networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
		networkManager.sceneName = "";
	}

	public void OnClick()
	{
        
        if (isRuleIcon) //isRuleIcon is true
        {
            Debug.Log("Opening rule scene");
            GlobalRulePlayer.instance.playMenuRule(roomName);
        }
        else
        {
            // The join stops here when the server is disconnected.
            if (!networkManager.SfxServer.IsConnected)
		    {
			    Debug.Log("Server not connected");
			    return;
		    }
         
			Debug.Log("<color=red>Error:</color> No item located at itemIndex ");
			Debug.LogError("Join Room request: " + roomName + " test room:" + testRoomName);

			// The two named rooms are joined together with testRoomName and then call
			// openTeenPatiGame; every other room is joined by roomName alone.
			if (!(roomName.Equals("MahaBharatSlots") || roomName.Equals("TeenPatti")))
			{
				networkManager.JoinGameRoom(roomName);
				Debug.Log("room name :" + roomName);
			}
			else
			{
				networkManager.JoinGameRoom(roomName, testRoomName);
				networkManager.openTeenPatiGame();	
			}
		}
	}
}
