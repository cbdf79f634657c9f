/*
 * Keeps one Unity object alive across scenes that checks a remote XML for a newer desktop build,
 * logs the user in to a SmartFox server, and turns the server's extension replies into shared
 * state: chip balance, room list, session link and round-timer values. Start runs the version
 * check and hides login if an update is needed. LoginUser builds a fresh client whose queued
 * events FixedUpdate pumps. OnConnection then sends the login, and OnLogin asks for session, rooms
 * and chips and starts the heartbeat watch. Game scenes share timeValue, st, totflag and waitFlag
 * through the timer setters.
 */
using Newtonsoft.Json;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Xml;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public partial class NetworkManager : MonoBehaviour {

	public string serverIP = "127.0.0.1";
	public string gameZone = "checkingserver";
	public int serverPort = 9933;
	public string updatePassRes = "";
	public int pwdStatusResponse = -1;
	public bool gamePlayState = false;

	public InputField userName;
	public InputField password;

	public Text errorLabel;
	public Text Netcheck;
	public Text updateslabel;
	public Button buttonok;

	public GameObject quitapp;
	public string userID;
	protected bool bIsConnected = false;
	protected SmartFox sfxServer = null;

	public static Stopwatch st;

	private bool isConnectedToNet = true;
	public bool waitFlag = true;

	public System.Threading.Timer t;
	public bool totflag = false;

	public string sessionurl = "";
	public string gameLaunchUrl = "http://203.0.113.10:8083/game/gameLaunch?sid=";
	public bool initTimeFlag = false;

	/// <summary>
	/// Per-game thresholds: each setter below resets the round clock when the incoming value plus
	/// timeValue reaches its own threshold.
	/// </summary>
	private int amtimervalue = 59;
	private int lucky36timervalue = 64;
	private int wlglucky36timervalue = 69;
	private int specialroulette12value = 44;
	private int rouletteminitimervalue = 54;
	private int m_luckyChanceTimerValue = 49;
	private int tripletimervalue = 69;
	/// <summary>
	/// Version manifest that checkUpdates reads synchronously in Start.
	/// </summary>
	private string xmlFileNamePath = " http://updates.example/unity/sfs/versionxml/lobbyDetails.xml";
	private string urltoping = "http://google.co.in";
	private int remoteversion = -1;
	private int localversion = 53;
	/// <summary>
	/// Sent as "vexe" in the login parameters and compared with the desktop version in the
	/// manifest; any difference sets updateFlag.
	/// </summary>
	private int vexe = 55;
	public bool testforkatilobby = true;
	private string tid = "";
	/// <summary>
	/// Seconds allowed without a CHTBT message before checkHeartBeat reloads the login scene;
	/// present marks the last one.
	/// </summary>
	private int htbt = 60;
	private DateTime present = DateTime.Now;
	private DateTime past = DateTime.Now;
	private string wheelOfRiches = "WheelOfRiches";
	private int gametime = -1;
	public int timeValue = -1;
	public string sceneName = "";
	private int effectstime;
	private int correction;
	private bool loginFlag;

	public int Rouletteminitimervalue {
		get {
			return rouletteminitimervalue;
		}
	}

	public int Specialroulette12value {
		get {
			return specialroulette12value;
		}
	}

	public int Amtimervalue {
		get {
			return amtimervalue;
		}
	}

	public int Tripletimervalue {
		get {
			return tripletimervalue;
		}
	}

	public int Lucky36timervalue {
		get {
			return lucky36timervalue;
		}
	}

	public int WlgLucky36timervalue {
		get {
			return wlglucky36timervalue;
		}
	}

	public int LuckyChanceTimerValue {
		get {
			return m_luckyChanceTimerValue;
		}
	}

	public bool IsConnectedToNet {
		get {
			return isConnectedToNet;
		}
	}

	public SmartFox SfxServer {
		get {
			return sfxServer;
		}
	}

	private double dRealChips = 0;

	public double DRealChips {
		get {
			return dRealChips;
		}
		// Going through this setter raises OnRealChipsUpdated with the formatted balance, while
		// writing dRealChips directly, as the wheel branch of "LR" does, raises nothing.
		private set {
			dRealChips = value;
            OnRealChipsUpdated?.Invoke(BalanceChips);
        }
	}

    public Action<string> OnRealChipsUpdated = null;

	public Player Player {
		get {
			return player;
		}
	}

	private Player player;

	/// <summary>
	/// Two decimals, no grouping: 1234.5 gives "1234.50".
	/// </summary>
	public string BalanceChips {
		get {
			return string.Format ("{0:0.00}", DRealChips);
		}
	}

	public int getTimeValue {
		get {
			return timeValue;
		}
	}

	public int GameTime {
		get {
			return gametime;
		}
	}

	public int EffectsTime {
		get {
			return effectstime;
		}
	}

	public void ResetStopwatch () {
		st = Stopwatch.StartNew ();
	}

	/// <summary>
	/// waitFlag is false only while the check runs. Example with threshold 64: timeValue 60 and v 4
	/// give 64 &gt;= 64, so timeValue becomes 0 and the stopwatch restarts; v 3 changes nothing.
	/// </summary>
	public void setLucky36TimerValue (int v) {
		UnityEngine.Debug.LogError (System.Reflection.MethodBase.GetCurrentMethod ().Name + " - " + v);

		waitFlag = false;

		if (v + timeValue >= lucky36timervalue) {
			timeValue = 0;
			st = Stopwatch.StartNew ();
			totflag = false;
		}

		waitFlag = true;
	}

	public void setWlgLucky36TimerValue (int v) {
		UnityEngine.Debug.LogError (System.Reflection.MethodBase.GetCurrentMethod ().Name + " - " + v);

		waitFlag = false;

		if (v + timeValue >= wlglucky36timervalue) {
			timeValue = 0;
			st = Stopwatch.StartNew ();
			totflag = false;
		} else if (timeValue < 0 && (v + timeValue) == 0) {
			timeValue = 0;
			st = Stopwatch.StartNew ();
			totflag = false;
		}

		waitFlag = true;
	}

	public void setTimeValue (int v) {
		waitFlag = false;

		if (v + timeValue >= amtimervalue) {
			timeValue = 0;
			st = Stopwatch.StartNew ();
			totflag = false;
		}

		waitFlag = true;
	}

	public void setTripleTimeValue (int v) {
		waitFlag = false;

		if (v + timeValue >= tripletimervalue) {
			timeValue = 0;
			st = Stopwatch.StartNew ();
			totflag = false;
		}

		waitFlag = true;
	}

	public void setTimeValue12 (int v) {
		UnityEngine.Debug.LogError (System.Reflection.MethodBase.GetCurrentMethod ().Name + " - " + v);

		waitFlag = false;

		if (v + timeValue >= specialroulette12value) {
			timeValue = 0;
			st = Stopwatch.StartNew ();
			totflag = false;
		}

		waitFlag = true;
	}

	public void SetLuckyChanceTimerValue(int v)
    {
        this.SetTimerValue(v, this.m_luckyChanceTimerValue);
    }

    /// <summary>
    /// Shared form of the per-game setters: same threshold rule, with the threshold passed in.
    /// </summary>
    private void SetTimerValue(int v, int timerValue)
    {
        this.waitFlag = false;

        if (v + this.timeValue >= timerValue)
        {
            this.timeValue = 0;
            st = Stopwatch.StartNew();
            totflag = false;
        }

        this.waitFlag = true;
    }

    /// <summary>
    /// Shifts timeValue so that whole elapsed seconds plus timeValue equal v. Example: 12.7 s
    /// elapsed truncates to 12, timeValue 5, v 20, so correction is 3 and timeValue becomes 8 (12 +
    /// 8 = 20). st must already be started.
    /// </summary>
    private void setCorrection (int v) {
		Debug.LogError (System.Reflection.MethodBase.GetCurrentMethod ().Name + " - " + v);
		correction = v - (int)((st.ElapsedMilliseconds / 1000) + getTimeValue);
		timeValue += correction;
		correction = 0;
	}

	public void setMiniTimerValue (int v) {
		UnityEngine.Debug.LogError (System.Reflection.MethodBase.GetCurrentMethod ().Name + " - " + v);

		waitFlag = false;

		if (v + timeValue >= rouletteminitimervalue) {
			timeValue = 0;
			st = Stopwatch.StartNew ();
			totflag = false;
		} else if (timeValue < 0 && v == 0) {
			timeValue = 0;
			st = Stopwatch.StartNew ();
			totflag = false;
		}

		waitFlag = true;
	}

	public bool getGamePlayState {
		get {
			return gamePlayState;
		}
	}

	private GameObject showupdates;
	private GameObject loginbutton;

	/// <summary>
	/// The tagged "Disable" and "Ticket" objects must exist in the first scene, or SetActive
	/// throws. The update check finishes before anything else, and a pending update swaps the login
	/// button for the update panel. A bare client without listeners is created so Update and
	/// FixedUpdate can use sfxServer before any login.
	/// </summary>
	private void Start () {
		try {
			// Resolution errors are ignored so startup continues.
			Screen.SetResolution (Screen.currentResolution.width, Screen.currentResolution.height, true);
		} catch (Exception) {

		}
		DontDestroyOnLoad (gameObject);
		player = new Player ();
		showupdates = GameObject.FindGameObjectWithTag ("Disable");
		loginbutton = GameObject.FindGameObjectWithTag("Ticket");
		showupdates.SetActive (false);
		checkUpdates ();
		if (updateFlag) {
			loginbutton.SetActive (false);
			showupdates.SetActive (true);
			buttonok.interactable = true;
			quitapp.SetActive (false);
			updateslabel.text = "New game version is available please download and install to continue.";
		}

		userName.text = "";
		password.text = "";
		sfxServer = new SmartFox (true);
	}

	/// <summary>
	/// Each call replaces sfxServer with a new client. Listeners are attached before Connect so the
	/// CONNECTION event is caught. ThreadSafeMode holds events until FixedUpdate calls
	/// ProcessEvents on the main thread.
	/// </summary>
	private void initEventsAndConnection () {
		gamePlayState = false;
		sfxServer = new SmartFox (true);
		sfxServer.ThreadSafeMode = true;
		sfxServer.AddEventListener (SFSEvent.CONNECTION, OnConnection);
		sfxServer.AddEventListener (SFSEvent.CONNECTION_LOST, OnConnectionLost);
		sfxServer.AddEventListener (SFSEvent.CONNECTION_RESUME, OnConnectionResume);
		sfxServer.AddEventListener (SFSEvent.CONNECTION_RETRY, OnConnectionRetry);
		sfxServer.AddEventListener (SFSEvent.LOGIN, OnLogin);
		sfxServer.AddEventListener (SFSEvent.LOGIN_ERROR, OnLoginFailed);
		sfxServer.AddEventListener (SFSEvent.ROOM_JOIN, OnJoinRoom);
		sfxServer.AddEventListener (SFSEvent.ROOM_JOIN_ERROR, OnJoinRoomFailed);
		sfxServer.AddEventListener (SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		sfxServer.Connect (serverIP, serverPort);
	}

	/// <summary>
	/// After this, the current client's events reach no handler until initEventsAndConnection
	/// builds a new client.
	/// </summary>
	private void reset () {
		sfxServer.RemoveAllEventListeners ();
	}

	public void takeUpdates () {
		Application.OpenURL ("http://updates.example/unity/sfs/download/Lorvero.msi");
		showupdates.SetActive (false);
	}

	/// <summary>
	/// Example: present set 60 s ago with htbt 60 gives 60 &gt;= 60, so the login scene reloads.
	/// </summary>
	private void checkHeartBeat () {
		if ((DateTime.Now - present).TotalSeconds >= htbt) {
			reLoadLoginScreen ();
		}
	}

	/// <summary>
	/// loginFlag is cleared first so FixedUpdate stops checking the heartbeat. The object is
	/// destroyed and scene 0 loaded inside the try, and any exception is only logged.
	/// </summary>
	public void reLoadLoginScreen () {
		loginFlag = false;
		try {
			sfxServer.Disconnect ();
			reset ();
			Destroy (gameObject);
			Application.LoadLevel (0);
		} catch (Exception e) {
			Debug.LogError (e.Message);
		}

		if (errorLabel != null) {
			errorLabel.text = "Network is not Responded Properly..Please try to login Again";
		}
	}

	/// <summary>
	/// Enter starts a login only while the client is not connected.
	/// </summary>
	private void Update () {
		if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter)) {
			if (!(sfxServer.IsConnected)) {
				LoginUser ();
			}
		}
	}

	/// <summary>
	/// While an update is pending, no server events are processed.
	/// </summary>
	private void FixedUpdate () {
		if(loginFlag){
			checkHeartBeat ();
		}
		if (!updateFlag) {
			sfxServer.ProcessEvents ();
		}
	}

	/// <summary>
	/// The reply arrives as CHANGE_PWD_RES and goes to updatedPassword; send failures are
	/// swallowed.
	/// </summary>
	public void sendChangePasswordRequest (string user, string oldpassword, string newpwd, string repeatPwd) {
		try {
			SFSObject dataObject = new SFSObject ();
			dataObject.PutUtfString ("UN", user);
			dataObject.PutUtfString ("UP", oldpassword);
			dataObject.PutUtfString ("NP1", newpwd);
			dataObject.PutUtfString ("NP2", repeatPwd);
			sfxServer.Send (new ExtensionRequest ("CHANGE_PWD", dataObject));
		} catch (Exception) {

		}

	}

	/// <summary>
	/// An empty name becomes "player1", and a bare "1" to "5" becomes "player1" to "player5"; an
	/// empty password gets a default. The login name is trimmed and lowercased, while the password
	/// is sent unchanged both in the request and in the extra parameters with uitype and vexe.
	/// </summary>
	private void OnConnection (BaseEvent evt) {
		bIsConnected = (bool)evt.Params["success"];

		if (bIsConnected) {
			gamePlayState = true;
			errorLabel.text = "Connection Established..";

			if (string.IsNullOrEmpty(userName.text)) {
				userName.text = "player1";
			} else if (userName.text.Equals("1")||userName.text.Equals("2")||userName.text.Equals("3")||userName.text.Equals("4")||userName.text.Equals("5")){
				userName.text = "player"+userName.text;
			}

			if (string.IsNullOrEmpty(password.text)) {
				password.text = "123456";
			}

			// Empty fields were already filled above, so this only catches whitespace-only input
			// such as "  ".
			if (password.text.Trim().Equals("") || userName.text.Trim().Equals("")) {
				errorLabel.text = "Username and Password should not be empty";
				reset ();
				sfxServer.Disconnect ();
				return;
			}

			SFSObject obj = new SFSObject ();
			obj.PutUtfString ("password", password.text);
			obj.PutInt ("uitype", uitype);
			obj.PutInt ("vexe", vexe);
			errorLabel.text = "Checking Entered Credentials..";
			sfxServer.Send (new LoginRequest (userName.text.Trim().ToLower(), password.text, gameZone, obj));
		} else {
			errorLabel.text = "Can't connect to server! \n Please check your Internet connection \n and Restart your application";
			gamePlayState = false;
			reset ();
		}
	}

	private void OnConnectionLost (BaseEvent evt) {
		gamePlayState = false;
		reset ();
	}

	private void OnConnectionRetry (BaseEvent evt) {
	}

	private void OnConnectionResume (BaseEvent evt) {
		gamePlayState = true;
	}

	/// <summary>
	/// Disconnect errors are ignored before a new client is built. gamePlayState was just cleared,
	/// and OnConnection can only run later from FixedUpdate, so the returned value is false.
	/// </summary>
	public bool reconnect () {
		try {
			sfxServer.Disconnect ();
		} catch (Exception) {

		}
		errorLabel.text = "Please Wait Establishing A Connection..";
		initEventsAndConnection ();
		System.Threading.Thread.Sleep (15);
		return getGamePlayState;
	}

	public void LoginUser () {
		reconnect ();
	}

	/// <summary>
	/// The three requests are answered by the "ssid", "availRooms" and "chips" cases of
	/// OnExtensionResponse. Setting present and loginFlag starts the heartbeat watch.
	/// </summary>
	private void OnLogin (BaseEvent evt) {
		userID = userName.text;
		this.Player.SetPlayerName (userID);
		RequestSessionID ();
		RequestForGamesList ();
		GetChips ();
		present = DateTime.Now;
		loginFlag = true;
	}

	public void GetChips () {
		try {
			sfxServer.Send (new ExtensionRequest ("getchips", new SFSObject ()));
		} catch (Exception) {

		}
	}

	/// <summary>
	/// Codes other than those listed leave the label as it was. Code 28 keeps the listeners. In
	/// every case both fields are cleared and the client disconnects.
	/// </summary>
	private void OnLoginFailed (BaseEvent evt) {
		string error = evt.Params["errorCode"].ToString();
		if (error.Equals("28")) {
			errorLabel.text = "Please Use The Latest Version To Proceed";

		} else if (error.Equals("2")) {
			//Username is not found!
			errorLabel.text = "Invalid user name";
			reset();

		} else if (error.Equals("3")) {
			//Invalid Password!
			errorLabel.text = "Invalid password";
			reset();
		} else if (error.Equals("4")) {
			errorLabel.text = "User is banned, denied to login";
			reset();
		} else if (error.Equals("6")) {
			//User already logged in Zone!
			errorLabel.text = "User already logged";
			reset();
		} else if (error.Equals("32")) {
			errorLabel.text = "Please contact administrator";
			reset();
		} else if (error.Equals("33")) {
			errorLabel.text = "Please contact administrator";
			reset();
		}

		userName.text = "";
		password.text = "";
		sfxServer.Disconnect ();

	}

	public void LeaveRoom (string roomname) {
		Room room = sfxServer.GetRoomByName (roomname);
		LeaveRoomRequest request = new LeaveRoomRequest (room);
		sfxServer.Send (request);
	}

	/// <summary>
	/// currentRoomName names the scene loadRooms opens when the join reply arrives. The
	/// two-argument form stores slotName, so the scene can differ from the room joined.
	/// </summary>
	public void JoinGameRoom (string roomName) {
		sfxServer.Send (new JoinRoomRequest (roomName));
		currentRoomName = roomName;
	}

	public void JoinGameRoom (string roomName, string slotName) {
		sfxServer.Send (new JoinRoomRequest (roomName));
		currentRoomName = slotName;
	}

	public void LastJoinRoom () {
		sfxServer.Send (new JoinRoomRequest (currentRoomName));
	}

	private void OnJoinRoom (BaseEvent evt) {
	}

	private void loadRooms () {
		SceneManager.LoadScene (currentRoomName);
	}

	private void OnJoinRoomFailed (BaseEvent evt) {
	}

	private string currentRoomName = null;

	public CategoryInfo lastcat;
	public List<string> games = null;
	public List<string> gamePastResult;

	public static string tableid;

	private int uitype = 0;


	/// <summary>
	/// The payload stays in the public dataobject field after the handler returns.
	/// </summary>
	protected virtual void OnExtensionResponse (BaseEvent evt) {
		string cmd = (string)evt.Params["cmd"];
		dataobject = (SFSObject)evt.Params["params"];
		switch (cmd) {
			case "JOINROOM_RES":
				try {
					// The value is discarded; loadRooms runs only if the read succeeds.
					double dd = dataobject.GetDouble ("realchips");
					loadRooms ();
				} catch (Exception) {

				}
				break;
			case "LR":
				Debug.Log ("LR event called");
				// For the wheel room the balance sits inside "userinfo" and is written to the
				// backing field, so no update event fires.
				if (currentRoomName.Equals (wheelOfRiches)) {
					dRealChips = dataobject.GetSFSObject ("userinfo").GetDouble("realchips");
				} else {
					DRealChips = dataobject.GetDouble ("realchips");
					try {
						if (dataobject.ContainsKey ("timer")) {
							// The stopwatch restarts only when "timer" is present, so elapsed
							// seconds count from this reply.
							timeValue = dataobject.GetInt ("timer");
							Debug.LogError ("timer is " + timeValue);
							try {
								string s = dataobject.GetUtfString ("pastresults");
								// Backtick-separated, e.g. "12`5`30" gives ["12", "5", "30"].
								string[] stringArray = s.Split ('`');
								gamePastResult = stringArray.ToList ();
							} catch (Exception e) {
								Debug.Log ("past result got issue" + e.Message);
							}
							initTimeFlag = true;
                            // effectstime is read only when "gametime" is present.
                            if (dataobject.ContainsKey("gametime"))
                            {
                                gametime = dataobject.GetInt("gametime");
                                effectstime = dataobject.GetInt("effectstime");
                            }
							st = Stopwatch.StartNew ();
						}
					} catch (Exception) {

					}
				}
				loadRooms ();
				break;
			case "chips":
				DRealChips = dataobject.GetDouble ("realchips");
				// A zero balance also counts; MainMenu and MiniFlush are the only scenes not left.
				// sceneName is set from outside this class.
				if (DRealChips >= 0 && sceneName != "MainMenu" && sceneName != "MiniFlush") {
					SceneManager.LoadScene ("MainMenu");
				}
				break;

			case "refreshChips":
				DRealChips = dataobject.GetDouble ("realchips");
				break;

			case "payoutdetails":
				if (dataobject.ContainsKey ("aw")) {
					WheelGamesPayoutDetails.setAmwheel (dataobject.GetBool ("aw"));
					WheelGamesPayoutDetails.setWheeltype (dataobject.GetInt ("wt"));
					WheelGamesPayoutDetails.setInsidebets (dataobject.GetSFSObject ("insideBets"));
					WheelGamesPayoutDetails.setOutsidebets (dataobject.GetSFSObject ("outsideBets"));
					WheelGamesPayoutDetails.handlPayoutDetails ();
				}
				break;

			case "availRooms":
				string roomlist = dataobject.GetUtfString ("listrooms").Trim ();
				// "NOROOM" leaves games as it was, which is null if no list has arrived yet.
				if (!roomlist.Equals ("NOROOM")) {
					string[] stringArray = roomlist.Split ('`');
					games = stringArray.ToList ();
				}
				break;

			case "CHANGE_PWD_RES":
				bool status = dataobject.GetBool ("success");
				int code = dataobject.GetInt ("status_code");
				updatedPassword (status, code);
				break;

			case "ssid":
				string sessumrl = dataobject.GetUtfString ("id");
				string user = dataobject.GetUtfString ("username");
				// Example: id "abc" and username "p1" give "abc&pid=p1", which openTeenPatiGame
				// appends to gameLaunchUrl.
				sessionurl = sessumrl + "&pid=" + user;
				break;
			case "CHTBT":
				// Restarts the heartbeat window and answers with HTBT.
				present = DateTime.Now;
				sfxServer.Send(new ExtensionRequest("HTBT", new SFSObject()));
				break;
		}
	}

	public TableDetails SelectedTable {
		get;
		set;
	}

	/// <summary>
	/// The getter reads SelectedTable and throws if it is null; the setter writes tid, which the
	/// getter does not read.
	/// </summary>
	public string TableId {
		get {
			return SelectedTable.id.ToString ();
		}

		set {
			tid = value;
		}
	}

	public void openTeenPatiGame () {
		StartCoroutine (GetRequest (gameLaunchUrl + sessionurl));
	}

	IEnumerator Upload () {
		WWWForm form = new WWWForm ();
		form.AddField ("myField", "myData");

		UnityWebRequest www = UnityWebRequest.Post ("http://203.0.113.11:8083/game/gameLaunch?sid=YOUR_SESSION_ID&pid=PLAYER1", form);
		yield return www.Send ();

		if (www.isNetworkError || www.isModifiable) {
			Debug.Log (www.error);
		} else {
			Debug.Log ("Form upload complete!");
			www.method = "GET";
			Debug.Log ("res" + www.method);
		}
	}

	/// <summary>
	/// Parses the JSON reply into GameLuncher. It keeps gameUrl up to and including
	/// "clientParams=", URL-escapes everything after it, and opens the result once. gameUrl must
	/// contain the marker, because a missing one makes IndexOf return -1 and the prefix Substring
	/// throw.
	/// </summary>
	IEnumerator GetRequest (string uri) {
		using (UnityWebRequest webRequest = UnityWebRequest.Get (uri)) {
			// Request and wait for the desired page.
			yield return webRequest.Send ();

			// The split is used only to name the last path segment in the error log.
			string[] pages = uri.Split ('/');
			int page = pages.Length - 1;

			if (webRequest.isNetworkError) {
				Debug.Log (pages[page] + ": Error: " + webRequest.error);
			} else {
				GameLuncher gameurl = new GameLuncher ();
				gameurl = GameLuncher.CreateFromJSON (webRequest.downloadHandler.text);
				string stringToFind = "clientParams=";

				int index = gameurl.gameUrl.IndexOf (stringToFind);

				string sentenceAfterIndex = gameurl.gameUrl.Substring (index + stringToFind.Length, gameurl.gameUrl.Length - (stringToFind.Length + index));
				sentenceAfterIndex = WWW.EscapeURL (sentenceAfterIndex);

				string firsurl = gameurl.gameUrl.Substring (0, index);

				finalGameLunch (firsurl + stringToFind + "" + sentenceAfterIndex);
			}
		}
	}

	int gl = 0;
	public ISFSObject dataobject;

	/// <summary>
	/// gl stays 1 after the first call, so this object opens a launch URL only once.
	/// </summary>
	private void finalGameLunch (string url) {
		if (gl == 0) {
			Application.OpenURL (url);
			gl = 1;
		}
	}

	public void OnApplicationQuit () {
		if (sfxServer.IsConnected) {
			sfxServer.Disconnect ();
		}
	}

	/// <summary>
	/// pwdStatusResponse takes every code. A failed change with an unlisted code leaves
	/// updatePassRes unchanged.
	/// </summary>
	private void updatedPassword (bool status, int code) {
		if (status) {
			updatePassRes = "Successfully New Password Updated";
		} else if (code == 42) {
			updatePassRes = "Invalid Old Password";
		} else if (code == 40) {
			updatePassRes = "Repeat Password Mismatched";
		} else if (code == 501) {
			updatePassRes = "Required to fill all Fields";
		}

		pwdStatusResponse = code;
	}

	/// <summary>
	/// Any exception while creating or fetching the request counts as unreachable.
	/// </summary>
	public bool netTest (string url) {
		try {
			WebRequest.Create (url).GetResponse ();
		} catch (Exception) {
			return false;
		}
		return true;
	}

	public bool networkTest () {
		string[] testurls = { "http://google.co.in", "http://www.bing.com", "http://www.ask.com" };
		bool errorflag = false;
		// Stops at the first address that answers, so errorflag is true when at least one site is
		// reachable.
		for (int i = 0; i < testurls.Count () && !errorflag; i++) {
			errorflag = netTest (testurls[i]);
		}
		return errorflag;
	}

	public void checkNowNet () {
		showupdates.SetActive (false);
		loginbutton.SetActive (true);
	}

	bool updateFlag = false;

	/// <summary>
	/// Only the first build element named "desktop" (case-insensitive) is used. A read or parse
	/// failure leaves remoteversion at -1, which flags no update. Any other value that differs from
	/// vexe, higher or lower, flags one: 56 against 55 does, 55 does not.
	/// </summary>
	private void checkUpdates () {
		bool readFlag = false;
		try {
			using (XmlReader reader = XmlReader.Create (xmlFileNamePath)) {
				while (reader.Read () && !readFlag) {
					if (reader.IsStartElement ()) {
						if (reader.Name == "build") {
							string image = reader["name"];
							string text = reader["version"];
							if (image.Equals ("desktop", StringComparison.OrdinalIgnoreCase)) {
								remoteversion = int.Parse (text);
								readFlag = true;
							}
						}
					}

				}
			}
		} catch (Exception) {
			readFlag = false;
		}
		if (remoteversion != vexe && remoteversion != -1) {
			updateFlag = true;
		}
	}

	/// <summary>
	/// Looks for both assemblies in the running assembly's folder. If either is missing, revertCopy
	/// restores the backups that doCopy makes.
	/// </summary>
	private void checkDownload () {
		String path = "";
		try {
			path = System.IO.Path.GetDirectoryName (System.Reflection.Assembly.GetExecutingAssembly ().Location);
		} catch (Exception) {
		}
		try {
			if (getFile (path, "Assembly-CSharp-firstpass.dll")) {
				if (getFile (path, "Assembly-CSharp.dll")) {
					updateslabel.text = "Successfully Updated Please Reopen the Application.";
					quitapp.SetActive (true);
				} else {
					revertCopy ();
				}

			} else {
				revertCopy ();
			}
		} catch (Exception ex) {
			updateslabel.text = "ex:" + ex;
		}
	}

	private bool getFile (string path, string fileName) {
		return System.IO.File.Exists (System.IO.Path.Combine (path, fileName));
	}

	private void startNetworkChecker () {
		// Fires at once and then every 5000 ms on a thread-pool thread, which writes
		// isConnectedToNet.
		t = new System.Threading.Timer (IsConnectedToInternet, null, 0, 5000);
	}

	private void IsConnectedToInternet (object state) {
		string host = "www.google.com";
		bool result = false;
		Ping p = new Ping ();
		try {
			// A 3000 ms timeout; any exception leaves result false.
			PingReply reply = p.Send (host, 3000);
			if (reply.Status == IPStatus.Success)
				result = true;
		} catch {
		}
		isConnectedToNet = result;
	}

	public void quitApp () {
		OnApplicationQuit ();
		Application.Quit ();

	}

	/// <summary>
	/// Backs up both assemblies under "copy" names, overwriting older backups; any failure returns
	/// false.
	/// </summary>
	private bool doCopy () {
		bool status = true;
		try {
			string path = System.IO.Path.GetDirectoryName (System.Reflection.Assembly.GetExecutingAssembly ().Location);
			System.IO.File.Copy (path + "/Assembly-CSharp.dll",
			path + "/Assembly-CSharpcopy.dll", true);
			System.IO.File.Copy (path + "/Assembly-CSharp-firstpass.dll",
			path + "/Assembly-CSharp-firstpasscopy.dll", true);
		} catch (Exception) {
			status = false;
		}
		return status;
	}

	/// <summary>
	/// Reverse of doCopy; it needs those backups and returns false if a copy fails.
	/// </summary>
	private bool revertCopy () {
		bool status = true;
		try {
			string path = System.IO.Path.GetDirectoryName (System.Reflection.Assembly.GetExecutingAssembly ().Location);
			System.IO.File.Copy (path + "/Assembly-CSharpcopy.dll",
			path + "/Assembly-CSharp.dll", true);
			System.IO.File.Copy (path + "/Assembly-CSharp-firstpasscopy.dll",
			path + "/Assembly-CSharp-firstpass.dll", true);
		} catch (Exception) {
			status = false;
		}
		return status;
	}

	private IEnumerator get1 (string appPath) {
		errorLabel.text = "50% updation done.......";
		yield return new WaitForSeconds (2);
		getFile (appPath, "Assembly-CSharp.dll");
		errorLabel.text = "Updation done please reopen the application";
		Application.Quit ();
	}

	private IEnumerator get2 (string appPath) {
		yield return new WaitForSeconds (2);
		getFile (appPath, "Assembly-CSharp-firstpass.dll");
	}

	/// <summary>
	/// The payout reply is handled by the "payoutdetails" case of OnExtensionResponse.
	/// </summary>
	public void OnPostInitGame () {
		RequestBetDetails ();
		RequestPayoutDetails ();
	}

	/// <summary>
	/// This request and the three below go to the last joined room.
	/// </summary>
	public void RequestBetDetails () {
		sfxServer.Send (new ExtensionRequest ("BETDETAILS_REQ", new SFSObject (), sfxServer.LastJoinedRoom));
	}

	public void RequestSessionID () {
		sfxServer.Send (new ExtensionRequest ("getssid", new SFSObject (), sfxServer.LastJoinedRoom));
	}

	public void RequestForGamesList () {
		sfxServer.Send (new ExtensionRequest ("getrooms", new SFSObject (), sfxServer.LastJoinedRoom));
	}

	public void RequestPayoutDetails () {
		sfxServer.Send (new ExtensionRequest ("PAYOUTDETAILS_REQ", new SFSObject (), sfxServer.LastJoinedRoom));
	}

	/// <summary>
	/// The bets travel under the key "MDOS" in an "MD" command.
	/// </summary>
	public void SendBetDetails (SFSArray bets) {
        SFSObject data = new SFSObject();
		data.PutSFSArray ("MDOS", bets);
		sfxServer.Send (new ExtensionRequest ("MD", data, sfxServer.LastJoinedRoom));
	}

	/// <summary>
	/// The chips reply can load MainMenu through the "chips" case.
	/// </summary>
	public void LeaveRoom () {
		sfxServer.Send (new LeaveRoomRequest ());
		GetChips ();
	}

	/// <summary>
	/// Logs a reply's command and key count, then walks its payload; a null payload is logged and
	/// skipped.
	/// </summary>
	public static void CheckServerResponse (BaseEvent e) {
		string cmd = (string)e.Params["cmd"];
		ISFSObject dataObj = (SFSObject)e.Params["params"];

		if (dataObj == null) {
			Debug.Log ("No SFS object exist: " + cmd);
			return;
		} else {
			Debug.LogError ("Command: " + cmd + " | Keys: " + dataObj.GetKeys ().Length);
		}

		CheckSFSObject (dataObj);
	}

	/// <summary>
	/// Int, double and string arrays are logged as comma-joined text. Nested objects and arrays of
	/// objects are walked recursively, and their keys are logged before the parent's own line. Keys
	/// are numbered from 1 within each object, and an error on one key is logged before the loop
	/// moves on.
	/// </summary>
	public static void CheckSFSObject (ISFSObject dataObj) {
		string[] dataKeys = dataObj.GetKeys ();

		for (int i = 0; i < dataKeys.Length; i++) {
			int key = i + 1;
			object serverObj = dataObj.GetClass (dataKeys[i]);

			Type objType = serverObj.GetType ();
			try {
				Debug.Log ("Obj.type: " + serverObj.GetType ());

				if (objType == typeof (int[])) {
					string[] intArray = dataObj.GetIntArray (dataKeys[i]).Select (x => x.ToString ()).ToArray ();
					serverObj = string.Join (", ", intArray);
				} else if (objType == typeof (double[])) {
					string[] doubleArray = dataObj.GetDoubleArray (dataKeys[i]).Select (x => x.ToString ()).ToArray ();
					serverObj = string.Join (", ", doubleArray);
				} else if (objType == typeof (string[])) {
					string[] stringArray = dataObj.GetUtfStringArray (dataKeys[i]);
					serverObj = string.Join (", ", stringArray);
				} else if (objType == typeof (SFSObject)) {
					SFSObject sfsobj = (SFSObject)dataObj.GetSFSObject (dataKeys[i]);
					CheckSFSObject (sfsobj);
				} else if (objType == typeof (SFSArray)) {
					ISFSArray sfsarray = (ISFSArray)dataObj.GetSFSArray (dataKeys[i]);
					for (int j = 0; j < sfsarray.Count; j++) {
						CheckSFSObject (sfsarray.GetSFSObject (j));
					}
				}

				Debug.LogError (string.Concat ("KEY ", key, ": ", dataKeys[i], " | TYPE: ", objType,
					" | VALUE: ", (serverObj != null ? serverObj.ToString () : null)));
			} catch (Exception ex) {
				Debug.LogError ("ERROR - Server Response: " + ex.Message);
			}
		}
	}
}
