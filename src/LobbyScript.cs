/*
 * Runs the lobby. A room catalog built in code under one "ALL" category is filtered into a menu,
 * either by the game IDs that NetworkManager lists or, when that list is empty, by SceneNames.
 * Each menu category becomes a button whose click shows that category's room tiles; the tiles are
 * created once and cached per category. It also runs a change-password panel whose result Update
 * polls from NetworkManager. It updates chips on a "refreshChips" server response and exits when
 * the server connection drops.
 */
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine.UI;
using System;
using System.Threading;
using Newtonsoft.Json;

/// <summary>
/// A category and its rooms. The constructor leaves stringID and the image paths empty and makes
/// rooms an empty list, so rooms can be added at once; name stays null.
/// </summary>
public class CategoryInfo
{
	public string stringID; // key der Kategorie
	private string testRoom;
	public string name; // Kategorienname
	public string imgPath; // path zum asset des Kategoriebuttons
	public string hoverImgPath;
	public List<RoomInfo> rooms; // raunme der Kategorie
	private GameObject goCat;

	public CategoryInfo()
	{
		stringID = "";
		imgPath = "";
		hoverImgPath = "";
		rooms = new List<RoomInfo>();
	}
}

/// <summary>
/// One game tile. CreateGameMenu copies stringID, testRoom and isRuleIcon into the JoinRoom
/// component; testRoom defaults to an empty string.
/// </summary>
public class RoomInfo
{

	public string stringID; // key des Rooms
	public bool isRuleIcon;
	public string name; // Raumname
	public string testRoom;
	public string imgPath; // path des Bildes
	public string hoverImgPath;
	private GameObject goRoom;

	public RoomInfo()
	{
		stringID = "";
		imgPath = "";
		hoverImgPath = "";
		testRoom = "";
	}
}

public class LobbyScript : MonoBehaviour
{
	/// <summary>
	/// listJson holds the full catalog from ParseJson; menu holds only the categories and rooms
	/// that CreateCategory picked for display.
	/// </summary>
	List<CategoryInfo> listJson = new List<CategoryInfo>();
	List<CategoryInfo> menu = new List<CategoryInfo>(); // entspricht dem was vom Server kommt

	/// <summary>
	/// Registered in Start; on "refreshChips" the label is read again from NetworkManager, and the
	/// params object is not used for the value.
	/// </summary>
	void OnGameMoveResponse(BaseEvent evt)
	{
		string cmd = (string)evt.Params["cmd"];
		SFSObject resObj = (SFSObject)evt.Params["params"];

		if (cmd == "refreshChips")
		{
			realChips.text = networkManager.DRealChips.ToString() ?? "";
		}
	}

	/// <summary>
	/// CreateMenu filters the catalog by SceneNames when the server sends no game list.
	/// </summary>
	List<string> SceneNames;
	List<string> NewSceneName;

	/// <summary>
	/// Removes the listener from SfxServer; networkManager is set only in Start, so an object
	/// destroyed before Start skips the removal.
	/// </summary>
	void OnDestroy()
	{
		if (networkManager != null)
		{

			networkManager.SfxServer.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
		}
	}

	/// <summary>
	/// Update also calls this in every frame in which the server is not connected.
	/// </summary>
	public void Exit()
	{
		// Send Logout from the room and disconnect the connection
		networkManager.OnApplicationQuit();

		Application.Quit();
	}

	public GameObject androidIcon;
	public GameObject pfCategory;
	public GameObject pfGame;
	public GridLayoutGroup gameGrid;
	public VerticalLayoutGroup catLayout;

	// Get NetworkManager
	private NetworkManager networkManager;

	// Get SFS Object from the server
	private SmartFox sfxServer;

	/// <summary>
	/// Maps a category stringID to its room tiles, so returning to a category turns the old tiles
	/// back on instead of creating new ones.
	/// </summary>
	private Dictionary<string, GameObject[]> DictRoom = new Dictionary<string, GameObject[]>();
	private bool isItFirstTime = false;

	// change password object
	public GameObject changepass;
	public Text passupdatetext;

	public InputField currentpassword;
	public InputField newpassword;
	public InputField confirmnewpassword;
	string pwdStatus = "";
	string curpass = "";
	string newpass = "";
	string confpass = "";
	public Text playerName;
	public Text realChips;
	public Scrollbar _ScrollBar;




	/// <summary>
	/// Switches to fullscreen at the display's current resolution; any exception is caught and
	/// ignored so startup goes on.
	/// </summary>
	void Awake()
	{
		try
		{
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
		}
		catch (Exception E)
		{
		}
	}

	// Start is called before the first frame update
	void Start()
	{
		// Set up Network Manager and SFX
		networkManager = GameObject.FindGameObjectWithTag("NetworkManager").GetComponent<NetworkManager>();
		sfxServer = networkManager.SfxServer;
		networkManager.sceneName = "";
		sfxServer.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnGameMoveResponse);
		playerName.text = networkManager.userID ?? "";
		realChips.text = networkManager.DRealChips.ToString() ?? "";

		isItFirstTime = true;
		// If InitializeScenes ran after CreateMenu, the fallback path would read a null
		// SceneNames.
		InitializeScenes();
		ParseJson();
		CreateMenu();
		CreateCatagoryMenu();

		// Clears the password fields and message so the panel opens empty.
		resetPass();

		androidIcon.SetActive(true);
	}

	/// <summary>
	/// Clears the form before hiding the panel, so reopening it shows no old input.
	/// </summary>
	public void cancelPass()
	{
		resetPass();
		changepass.SetActive(false);
	}

	private void resetPass()
	{
		currentpassword.text = "";
		newpassword.text = "";
		confirmnewpassword.text = "";
		passupdatetext.text = "";
		curpass = "";
		newpass = "";
		confpass = "";
	}

	/// <summary>
	/// Only opens the panel; updatePassword submits it.
	/// </summary>
	public void changePassword()
	{
		changepass.SetActive(true);
	}

	// Update is called once per frame
	void Update()
	{
		// A pwdStatusResponse of -1 means no answer is pending. A value of 1 means success: the
		// form is cleared and the message is shown inside a rich-text color tag. Any other value
		// shows the message as plain text. Setting the value back to -1 and emptying the message
		// means each answer is shown once.
		if (networkManager.pwdStatusResponse != -1)
		{
			if (networkManager.pwdStatusResponse == 1)
			{
				resetPass();
				passupdatetext.text = "<color=#11F02EFF>" + networkManager.updatePassRes + "</color>";
			}
			else
			{
				passupdatetext.text = networkManager.updatePassRes;
			}
			networkManager.pwdStatusResponse = -1;
			networkManager.updatePassRes = "";
		}


		// If the SFS is not connected
		if (!sfxServer.IsConnected)
		{
			// When the SmartFox connection is lost, Exit ends the application.
			Debug.Log("Server Disconnected");
			// Exit the game
			Exit();
		}
	}

	/// <summary>
	/// The inputs are trimmed, then checked in order, and the first failed check sets the message
	/// and returns: current password empty, new password shorter than 6 characters, confirmation
	/// empty, confirmation not equal to the new password. For example, a new password of "abc12"
	/// stops at the second check. A form that passes is sent with the user name taken from the
	/// playerName label.
	/// </summary>
	public void updatePassword()
	{
		curpass = currentpassword.text.Trim();
		newpass = newpassword.text.Trim();
		confpass = confirmnewpassword.text.Trim();

		if (curpass.Length == 0)
		{
			passupdatetext.text = "Enter Current Password";
			return;
		}

		if (newpass.Length == 0 || newpass.Length < 6)
		{
			passupdatetext.text = "Enter New Password Minimum 6 Characters";
			return;
		}

		if (confpass.Length == 0)
		{
			passupdatetext.text = "Enter Confirm Password";
			return;
		}

		// string.Equals is ordinal and case-sensitive, so "Pass12" and "pass12" count as
		// different.
		if (confpass.Equals(newpass))
		{
			networkManager.sendChangePasswordRequest(playerName.text, curpass, newpass, confpass);
		}
		else
		{
			passupdatetext.text = "New Password and Confirm Password Need to be Same";
		}
	}

	/// <summary>
	/// The six room IDs used when NetworkManager has no game list; an ID makes a tile only if it
	/// matches a RoomInfo.stringID from ParseJson.
	/// </summary>
	private void InitializeScenes()
	{
		SceneNames = new List<string>
		{
			"ERouletteMiniTimer",
			"ERouletteTimer",
			"ERoulette",
			"SpecialAmRouletteTimer",
			"SingleChanceTimer",
			"AndarBaharTimer",
		};
	}


	/// <summary>
	/// First hides every tile in the grid, so tiles from other categories disappear. Then it turns
	/// this category's cached tiles back on or, on the category's first visit, creates them and
	/// caches them.
	/// </summary>
	public void CreateGameMenu(CategoryInfo category)
	{
		// 1 daktiviere alls
		if (gameGrid.transform.childCount > 0)
		{
			for (int i = 0; i < gameGrid.transform.childCount; i++)
			{
				if (gameGrid.transform.GetChild(i).gameObject.activeSelf == true)
				{
					gameGrid.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}

		// 2 wenn Category schonmal instantiated wurdem suche in dict
		if (DictRoom.ContainsKey(category.stringID))
		{
			GameObject[] list;
			DictRoom.TryGetValue(category.stringID, out list);

			for (int i = 0; i < list.Length; i++)
			{
				if (list[i].activeSelf == false)
				{
					list[i].SetActive(true);
				}
			}
		}
		else
		{
			// 3 Instantiate
			GameObject[] tmpArr = new GameObject[category.rooms.Count];
			// Fills tmpArr one slot per room, in catalog order.
			int count = 0;
			foreach (RoomInfo room in category.rooms)
			{
				GameObject goGame = Instantiate(pfGame);
				// By default SetParent keeps world scale, which changes the local scale under a
				// scaled canvas; setting the local scale back to 1 makes the tile match the grid.
				goGame.transform.SetParent(gameGrid.transform);
				goGame.transform.localScale = new Vector3(1f, 1f, 1f);
				goGame.GetComponentInChildren<Text>().text = room.name;
				// Resources.Load returns null for a path it cannot find; the tile then keeps the
				// prefab's sprite and only a log line is written.
				Sprite spr = Resources.Load<Sprite>(room.imgPath);
				if (spr != null)
				{
					goGame.GetComponent<Image>().sprite = spr;
				}
				else
				{
					Debug.Log("Some error occur while loading image");
				}
				Button tempBtn = goGame.AddComponent<Button>();
				if (tempBtn == null)
				{
					Debug.Log("TempBtn is null");
				}
				else
				{
					// JoinRoom gets the room ID, the test room name and the rule flag. A tile gets
					// a click listener only when isDisabled ends up false; these three IDs force
					// false, and other rooms keep JoinRoom's own value.
					JoinRoom jR = goGame.AddComponent<JoinRoom>();
					jR.roomName = room.stringID + "";
					jR.testRoomName = room.testRoom + "";
					jR.isRuleIcon = room.isRuleIcon;

					if (room.stringID == "AndarBaharTimer" || room.stringID == "SpecialAmRouletteTimer" || room.stringID == "SingleChanceTimer")
					{
						jR.isDisabled = false;
					}
					if (!jR.isDisabled)
					{
						tempBtn.onClick.AddListener(() =>
						{
							jR.OnClick();
						});
					}

					// Written for each tile that got a Button, always with the same category ID.
					PlayerPrefs.SetString("cat", category.stringID);
				}
				tmpArr[count] = goGame;
				count++;
			}
			// From now on the key exists, so later calls for this category take the cached branch.
			DictRoom.Add(category.stringID, tmpArr);
		}
	}

	/// <summary>
	/// Fits as many columns as whole cells plus spacing fit into the "GameList" width: a width of
	/// 1000, cell 200 and spacing 20 give floor(1000 / 220) = 4 columns. The left padding is set
	/// equal to the spacing.
	/// </summary>
	private void SetGamelistGridlayout()
	{
		float _cellSize = gameGrid.cellSize.x;
		float _gridWidth = GameObject.Find("GameList").GetComponent<RectTransform>().rect.width;
		Debug.Log("xCell: " + _cellSize + " gridWidth: " + _gridWidth);
		this.gameGrid.constraintCount = Mathf.FloorToInt(_gridWidth / (_cellSize + this.gameGrid.spacing.x));
		gameGrid.padding.left = (int)gameGrid.spacing.x;

	}

	/// <summary>
	/// Turns off the Image component on each child of catLayout that has it enabled; every child
	/// must carry an Image.
	/// </summary>
	public void ResetCategorySelection()
	{
		if (catLayout.transform.childCount > 0)
		{
			for (int i = 0; i < catLayout.transform.childCount; i++)
			{
				if (catLayout.transform.GetChild(i).gameObject.GetComponent<Image>().enabled == true)
				{
					catLayout.transform.GetChild(i).gameObject.GetComponent<Image>().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Builds the catalog entirely in code: one "ALL" category holding every room with its ID,
	/// display name and Resources image path. Only the two slot rooms set testRoom. Room order here
	/// is the tile order on the fallback path.
	/// </summary>
	private void ParseJson()
	{
		CategoryInfo catTest = new CategoryInfo();
		catTest.stringID = "ALL";
		catTest.imgPath = "LobbyImages/Draw";
		catTest.hoverImgPath = "LobbyImages/DrawHL";

		RoomInfo roomInfo1 = new RoomInfo();
		roomInfo1.stringID = "SingleChance";
		roomInfo1.name = "";
		roomInfo1.imgPath = "LobbyImages/Lobby/LuckyExtraChance";

		catTest.rooms.Add(roomInfo1);

		RoomInfo roomInfo2 = new RoomInfo();
		roomInfo2.stringID = "TripleWheel";
		roomInfo2.name = "";
		roomInfo2.imgPath = "LobbyImages/Lobby/LuckyTripleChance";

		catTest.rooms.Add(roomInfo2);

		RoomInfo roomInfoTW = new RoomInfo();
		roomInfoTW.stringID = "TripleWheelTimer";
		roomInfoTW.name = "";
		roomInfoTW.imgPath = "LobbyImages/Lobby/LuckyTripleChanceTimer";

		catTest.rooms.Add(roomInfoTW);

		RoomInfo roomInfo3 = new RoomInfo();
		roomInfo3.stringID = "DoubleChance";
		roomInfo3.name = "";
		roomInfo3.imgPath = "LobbyImages/Lobby/Lucky Double Chance";

		catTest.rooms.Add(roomInfo3);

		RoomInfo roomInfoDC = new RoomInfo();
		roomInfoDC.stringID = "DoubleChanceTimer";
		roomInfoDC.name = "";
		roomInfoDC.imgPath = "LobbyImages/Lobby/LuckyDoubleChanceTimer";

		catTest.rooms.Add(roomInfoDC);

		RoomInfo roomInfo4 = new RoomInfo();
		roomInfo4.stringID = "LuckyCricket";
		roomInfo4.name = "";
		roomInfo4.imgPath = "LobbyImages/Lobby/LuckyCricket";

		catTest.rooms.Add(roomInfo4);

		RoomInfo roomInfo5 = new RoomInfo();
		roomInfo5.stringID = "LuckyCricketTimer";
		roomInfo5.name = "";
		roomInfo5.imgPath = "LobbyImages/Lobby/LuckyCricketTimer";

		catTest.rooms.Add(roomInfo5);

		RoomInfo roomInfo6 = new RoomInfo();
		roomInfo6.stringID = "RashiWheel";
		roomInfo6.name = "";
		roomInfo6.imgPath = "LobbyImages/Lobby/LuckyRashiWheel";

		catTest.rooms.Add(roomInfo6);
		RoomInfo roomInfo7 = new RoomInfo();
		roomInfo7.stringID = "RashiWheelTimer";
		roomInfo7.name = "";
		roomInfo7.imgPath = "LobbyImages/Lobby/LuckyRashiWheelTimer";

		catTest.rooms.Add(roomInfo7);

		RoomInfo roomInfo8 = new RoomInfo();
		roomInfo8.stringID = "SpecialAmRouletteMiniTimer";
		roomInfo8.name = "";
		roomInfo8.imgPath = "LobbyImages/Lucky36miniTimerwlg1";

		catTest.rooms.Add(roomInfo8);

		RoomInfo roomInfo9 = new RoomInfo();
		roomInfo9.stringID = "ERouletteMiniTimer";
		roomInfo9.name = "";
		roomInfo9.imgPath = "LobbyImages/Lobby/Win36MiniTimer";

		catTest.rooms.Add(roomInfo9);

		RoomInfo roomInfo10 = new RoomInfo();
		roomInfo10.stringID = "ERouletteTimer";
		roomInfo10.name = "";
		roomInfo10.imgPath = "LobbyImages/Lobby/Win36Timer";

		catTest.rooms.Add(roomInfo10);

		RoomInfo roomInfo11 = new RoomInfo();
		roomInfo11.stringID = "ERoulette";
		roomInfo11.name = "";
		roomInfo11.imgPath = "LobbyImages/Lobby/Win36";

		catTest.rooms.Add(roomInfo11);

		RoomInfo roomInfo12 = new RoomInfo();
		roomInfo12.stringID = "CardRoulette";
		roomInfo12.name = "";
		roomInfo12.imgPath = "LobbyImages/LuckyJQKNew";

		catTest.rooms.Add(roomInfo12);

		RoomInfo roomInfoNTM = new RoomInfo();
		roomInfoNTM.stringID = "RouletteNeighboursMiniTimer";
		roomInfoNTM.name = "";
		roomInfoNTM.imgPath = "LobbyImages/Lobby/Lucky36NeighbourMiniTimer";

		catTest.rooms.Add(roomInfoNTM);

		RoomInfo roomInfoNT = new RoomInfo();
		roomInfoNT.stringID = "RouletteNeighboursTimer";
		roomInfoNT.name = "";
		roomInfoNT.imgPath = "LobbyImages/Lobby/Lucky36NeighbourTimer";

		catTest.rooms.Add(roomInfoNT);

		RoomInfo roomInfo13 = new RoomInfo();
		roomInfo13.stringID = "CardRouletteTimer";
		roomInfo13.name = "";
		roomInfo13.imgPath = "LobbyImages/LuckyJQKTimerNew";

		catTest.rooms.Add(roomInfo13);

		RoomInfo roomInfo14 = new RoomInfo();
		roomInfo14.stringID = "WheelOfRiches";
		roomInfo14.name = "";
		roomInfo14.imgPath = "LobbyImages/WheelOfRiches";

		catTest.rooms.Add(roomInfo14);

		RoomInfo roomInfo15 = new RoomInfo();
		roomInfo15.stringID = "SpecialAmRoulette";
		roomInfo15.name = "";
		roomInfo15.imgPath = "LobbyImages/Lucky36wlg1";

		catTest.rooms.Add(roomInfo15);

		RoomInfo roomInfo16 = new RoomInfo();
		roomInfo16.stringID = "THREETIMESINONEROULETTE";
		roomInfo16.name = "THREE TIMES IN ONE ROULETTE";
		roomInfo16.imgPath = "LobbyImages/3 Wheel Roule";

		catTest.rooms.Add(roomInfo16);

		RoomInfo roomInfo17 = new RoomInfo();
		roomInfo17.stringID = "MiniFlush";
		roomInfo17.name = "";
		roomInfo17.imgPath = "LobbyImages/miniflush";

		catTest.rooms.Add(roomInfo17);

		RoomInfo roomInfoMBS = new RoomInfo();
		roomInfoMBS.stringID = "MahaBharatSlots";
		roomInfoMBS.name = "MAHABHARAT SLOT";
		roomInfoMBS.imgPath = "LobbyImages/MahaBharat";
		roomInfoMBS.testRoom = "MahaBharatSlots";

		catTest.rooms.Add(roomInfoMBS);

		RoomInfo roomInfo18 = new RoomInfo();
		roomInfo18.stringID = "JungleWildSlots";
		roomInfo18.name = "Jungle Wild";
		roomInfo18.testRoom = "JungleWildSlots";
		roomInfo18.imgPath = "LobbyImages/jw";

		catTest.rooms.Add(roomInfo18);

		RoomInfo roomInfo19 = new RoomInfo();
		roomInfo19.stringID = "Blackjack";
		roomInfo19.name = "Lucky BLACKJACK";
		roomInfo19.imgPath = "LobbyImages/BlackJack";

		catTest.rooms.Add(roomInfo19);

		RoomInfo roomInfo20 = new RoomInfo();
		roomInfo20.stringID = "SicBo";
		roomInfo20.name = "SicBo";
		roomInfo20.imgPath = "LobbyImages/SicBo";

		catTest.rooms.Add(roomInfo20);

		RoomInfo roomInfoSMT = new RoomInfo();
		roomInfoSMT.stringID = "SicBoTimer";
		roomInfoSMT.name = "SicBo Timer";
		roomInfoSMT.imgPath = "LobbyImages/SicBoTimer";

		catTest.rooms.Add(roomInfoSMT);

		RoomInfo roomInfo22 = new RoomInfo();
		roomInfo22.stringID = "SpecialAmRouletteTimer";
		roomInfo22.name = "";
		roomInfo22.imgPath = "LobbyImages/Lobby/FunRoulette";

		catTest.rooms.Add(roomInfo22);

		RoomInfo roomInfo23 = new RoomInfo();
		roomInfo23.stringID = "SingleChanceTimer";
		roomInfo23.name = "";
		roomInfo23.imgPath = "LobbyImages/Lobby/FunTarget";

		catTest.rooms.Add(roomInfo23);

		RoomInfo roomInfo24 = new RoomInfo();
		roomInfo24.stringID = "AndarBaharTimer";
		roomInfo24.name = "";
		roomInfo24.imgPath = "LobbyImages/Lobby/AndarBaharNew";

		catTest.rooms.Add(roomInfo24);


		// listJson ends up with this single category, so createCat and the fallback loop search
		// only it.
		listJson.Add(catTest);
	}

	/// <summary>
	/// With a server list, rooms follow that list's order: an ID missing from the catalog adds
	/// nothing, and a repeated ID adds its room twice. Without a list, the rooms named in
	/// SceneNames are taken in catalog order.
	/// </summary>
	private void CreateMenu()
	{
		Debug.Log("CreateMenu :" + networkManager.games.Count);
		if (networkManager.games.Count > 0)
		{
			foreach (string sceneid in networkManager.games)
			{
				createCat(sceneid);
			}
		}
		else
		{
			foreach (CategoryInfo category in listJson)
			{
				foreach (RoomInfo room in category.rooms)
				{
					if (SceneNames.IndexOf(room.stringID) != -1)
					{
						CreateCategory(category, room);
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds the room to the menu for every catalog category that contains sceneid; with the single
	/// "ALL" category that is at most one room per call.
	/// </summary>
	private void createCat(string sceneid)
	{
		foreach (CategoryInfo category in listJson)
		{
			foreach (RoomInfo room in category.rooms)
			{
				if (sceneid == room.stringID)
				{
					CreateCategory(category, room);
				}
			}
		}
	}

	// Erstelle katalog in der die Kategorien liegen
	private void CreateCategory(CategoryInfo category, RoomInfo room)
	{
		// Finds the menu category with the same stringID, the last match winning, or creates one
		// on first use, copying only stringID and imgPath. The RoomInfo is shared by reference
		// with listJson.
		CategoryInfo choice = null;
		foreach (CategoryInfo catComp in menu)
		{
			if (catComp.stringID == category.stringID)
			{
				choice = catComp;
			}
		}

		if (choice == null)
		{
			choice = new CategoryInfo();
			choice.stringID = category.stringID;
			choice.imgPath = category.imgPath;
			menu.Add(choice);
		}

		choice.rooms.Add(room);
	}

	/// <summary>
	/// Each menu category becomes a button under catLayout, labeled with its stringID, with the
	/// icon set on its "catIcon" child. CategoryBtnScript receives this lobby and the category, and
	/// a click calls CategoryBtnClicked. A Button already on the prefab is reused rather than added
	/// again.
	/// </summary>
	private void CreateCatagoryMenu()
	{
		foreach (CategoryInfo category in menu)
		{
			GameObject tempCat = Instantiate(pfCategory);
			tempCat.transform.SetParent(catLayout.transform);
			tempCat.transform.localScale = new Vector3(1f, 1f, 1f);
			CategoryBtnScript test = tempCat.GetComponent<CategoryBtnScript>();

			tempCat.GetComponentInChildren<Text>().text = category.stringID;
			tempCat.name = category.stringID;
			Sprite spr = Resources.Load<Sprite>(category.imgPath);
			if (spr != null)
			{
				tempCat.transform.Find("catIcon").GetComponent<Image>().sprite = spr;
			}
			else
			{
				Debug.Log("Some error occur while loading image");
			}

			test.SetLobby(this, category);
			Button tempBtn;
			if (tempCat.GetComponent<Button>())
			{
				tempBtn = tempCat.GetComponent<Button>();
			}
			else
			{
				tempBtn = tempCat.AddComponent<Button>();
			}
			if (tempBtn == null)
			{
				Debug.Log("TempBtn is null");
			}
			else
			{
				tempBtn.onClick.AddListener(() =>
					{
						test.CategoryBtnClicked();
					});

			}

			// The handler also runs once for each category while the menu is built, not only on
			// user clicks.
			test.CategoryBtnClicked();
		}
	}

	/// <summary>
	/// Logs every category and room pair from listJson, then from menu.
	/// </summary>
	private void DisplayList()
	{

		Debug.Log("DisplayList - json");
		foreach (CategoryInfo cat in listJson)
		{
			foreach (RoomInfo room in cat.rooms)
			{
				Debug.Log("Category - " + cat.stringID + ", Room - " + room.stringID);
			}
		}

		Debug.Log("DisplayList - menu");
		foreach (CategoryInfo cat in menu)
		{
			foreach (RoomInfo room in cat.rooms)
			{
				Debug.Log("Category - " + cat.stringID + ", Room - " + room.stringID);
			}
		}
	}

	/// <summary>
	/// Logs each cached category with its tile count.
	/// </summary>
	private void DisplayDictMenu()
	{
		foreach (KeyValuePair<string, GameObject[]> entry in DictRoom)
		{
			Debug.Log("key-" + entry.Key + " and value-" + entry.Value.Length);
		}
	}
}
