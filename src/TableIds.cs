/*
 * Lobby row for one table. Init fills the labels from TableDetails, and the row later recovers its
 * table id from the label text to ask MiniFlushLobby to list the table's players or to select the
 * table.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableIds : MonoBehaviour {

    [SerializeField]
    Text tableid;
    [SerializeField]
	Text playerCount;
    [SerializeField]
	Text stake;
    [SerializeField]
	Text minMaxBetAmout;

	private MiniFlushLobby lobbyLogic;

	public int inPlayerCount;



	// Use this for initialization
	void Start () {
		// The lobby is found in Start, so the select methods need Start to have run first.
		lobbyLogic = (MiniFlushLobby)FindObjectOfType(typeof(MiniFlushLobby)) as MiniFlushLobby;
	}
	

	public void Init(TableDetails details)
	{
		// The select methods strip the "TABLE" prefix again; for example, id 7 shows as "TABLE7"
		// and is read back as "7".
		tableid.text = "TABLE"+details.id;
		playerCount.text = details.currentPlayersCount + "/" + details.maxPlayers;
		stake.text = "" + details.ante;
		minMaxBetAmout.text = details.minBet + "/" + details.maxBet;
		inPlayerCount = details.currentPlayersCount;
	}

	public void OnClick()
	{
		Debug.Log("onclick pressed"+tableid.text);
		Debug.Log("onclick pressed"+playerCount.text);
		Debug.Log("onclick pressed"+stake.text);
	}

	public void tableSelected ()
	{
		string tid = tableid.text;
		tid = tid.Replace ("TABLE","");
		// int.Parse throws if the label no longer holds just the prefix and a number, and a table
		// that isn't found passes null to displayPlayersList.
		TableDetails obj = lobbyLogic.getTableObjById(int.Parse(tid));
		lobbyLogic.displayPlayersList (obj);

	}

	//when we double click the specific table
	public void openTableRequest ()
	{
	Debug.Log(" double click pressed"+tableid.text);
		Debug.Log("double click pressed"+playerCount.text);
		Debug.Log("double click pressed"+stake.text);
		//call lobby logic
		string tid = tableid.text;
		tid = tid.Replace ("TABLE","");
		lobbyLogic.selectedTable (tid);
	}

}
