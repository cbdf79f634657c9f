/*
 * Keeps one TCP connection to a game server across scenes and runs the connect, login and
 * table-join exchange over it. Each outgoing message is a frame of a four-byte big-endian sequence
 * id, a four-byte big-endian length, and a payload of '&'-joined key=value pairs encoded with
 * Base64.encode and sent as ASCII. OnDataReceived runs on a socket callback thread, where it
 * rebuilds frames in rxBuffer, decodes them and passes them to processResponse, which chooses its
 * parsing by lastSentCommand. Timer threads resend command 199 until a session id arrives and then
 * send command 3 every five seconds. Unity objects are handled from the main thread, so those
 * threads only set boolean flags that Update polls to change labels and load scenes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Timers;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

/// <summary>
/// Kept with DontDestroyOnLoad, so one instance's socket, session id and flags carry into every
/// later scene until reLoadLoginScreen destroys it.
/// </summary>
public class CSharpSocket : MonoBehaviour
{

    private String toSend = "hello";
    public string url = "192.168.0.7";
    public int port = 8901;
    public String recievedData = "";
    byte[] m_dataBuffer = new byte[10];
    public String sessionId = "";
    public String userID = "";
    public bool waitFlag = true;
    private DateTime present = DateTime.Now;
    private DateTime past = DateTime.Now;
    /// <summary>
    /// Created in Start. processResponse gives every decoded reply to it before its own parsing, so
    /// other scripts can read replies through this static reference.
    /// </summary>
    public static Subject subject;
    private Observer observer1;
    private Observer observer2;
    private IPEndPoint serverAddress;
    private Socket clientSocket;
    /// <summary>
    /// Remote XML read by checkUpdates. Its first build element named desktop supplies
    /// remoteversion.
    /// </summary>
    private string xmlFileNamePath = "http://games.example/unity/versionxml/lobbyDetails.xml";
    /// <summary>
    /// A value of -1 means no remote version was read, and checkUpdates treats that as no update.
    /// </summary>
    private int remoteversion = -1;
    public InputField userName;
    public InputField password;
    private bool loginFlag = false;
    public Text errorLabel;
    public int rcount = 0;
    public int totalToRead = 0;
    /// <summary>
    /// Bytes received but not yet consumed as a whole frame. It persists across callbacks, so a
    /// frame split over several reads is joined, and the leading bytes of the next frame stay at
    /// its front.
    /// </summary>
    private List<byte> rxBuffer = new List<byte>();
    private IAsyncResult m_result;
    /// <summary>
    /// Appended to commands 2 and 6.
    /// </summary>
    private string ver = "&VER=18";
    private int localversion = 35;
    private int vexe = 371;
    /// <summary>
    /// Command number of the most recent request sent. processResponse uses it, not the reply
    /// contents, to decide how to parse a reply. It starts at -1, which no case handles.
    /// </summary>
    public int lastSentCommand = -1;
    public bool connected = false;
    /// <summary>
    /// Sequence id for the first header field. Each send except command 199, which always uses 0,
    /// takes the current value and increments it.
    /// </summary>
    public int seq = 0;
    /// <summary>
    /// Created once and reused by every BeginReceive in WaitForData.
    /// </summary>
    public AsyncCallback m_pfnCallBack;
    private String currentRoomName;
    private double dRealChips = 0;
    private int gametime = -1;
    public int timeValue = -1;
    private bool isloginsuccess = false;
    private bool isloginfailed = false;
    private bool isloadgamesucess = false;
    private bool socketclosed = false;
    /// <summary>
    /// Set while a reply that processResponse parses is outstanding (commands 2, 4, 6 and 9) and
    /// cleared when any reply is processed. It is volatile because the heartbeat timer thread reads
    /// it while the receive thread clears it.
    /// </summary>
    private volatile bool replyPending = false;
    /// <summary>
    /// Restarted whenever a round countdown is set from a join reply or reset by one of the timer
    /// setters, so elapsed time is measured from that moment.
    /// </summary>
    public static Stopwatch st;
    public System.Threading.Timer t;
    public bool totflag = false;
    /// <summary>
    /// Set to 9 when a join reply carries a timer. It is added to gametime to form the upper bound
    /// a timed table's timer may reach and still load.
    /// </summary>
    private int effectstime = 0;
    private bool updateFlag = false;
    GameObject showupdates;
    public GameObject loginbutton;
    public Text updateslabel;
    public GameObject buttonok;
    public GameObject quitapp;
    public double DRealChips
    {
        get
        {
            return dRealChips;
        }
    }
    public void setRealChips(double realchips)
    {
        dRealChips = realchips;
    }

    public bool initTimeFlag = false;

    /// <summary>
    /// Maps lower-cased game names to table ids filled from the command 4 reply. Because it is
    /// static, later scenes share it. Lookups go through getGameId, which returns an empty string
    /// for unknown names.
    /// </summary>
    public static Dictionary<string, string> gameIds = new Dictionary<string, string>();
    /// <summary>
    /// Set from the looked-up id each time sendRequest builds command 6.
    /// </summary>
    public static int currentTid = -1;

    /// <summary>
    /// Round thresholds, one per timer setter. Each setter resets the countdown once v + timeValue
    /// reaches its value, for example 74 for setTimeValue.
    /// </summary>
    private int amtimervalue = 74;
    private int lucky36timervalue = 64;
    private int wlglucky36timervalue = 69;
    private int specialroulette12value = 44;
    private int rouletteminitimervalue = 49 ;
    /// <summary>
    /// Room names as passed to sendGameJoinRequest. processResponse matches currentRoomName against
    /// them case-sensitively to choose gametime of 60 or 40.
    /// </summary>
    private const string roulette36minitimer = "lucky36minitimer";
    private const string rouletteTimer = "RealRouletteTimer";
    private const int rouletteTimer_gametime = 60;
    private const int roulette36minitimer_gametime = 40;
    /// <summary>
    /// timergames holds the lower-cased rooms whose load depends on the timer check. gamesnames
    /// holds the lower-cased names whose ids are pulled from the command 4 reply.
    /// </summary>
    private List<string> timergames = new List<string>();
    private List<string> gamesnames = new List<string>();
    /// <summary>
    /// Names are stored lower-cased because both lists are compared against lower-cased text. This
    /// runs once from Start.
    /// </summary>
    private void initGamesList()
    {
        timergames.Add(rouletteTimer.ToLower());
        timergames.Add(roulette36minitimer.ToLower());
        gamesnames.Add("EARealRoulette".ToLower());
        gamesnames.Add(rouletteTimer.ToLower());
        gamesnames.Add(roulette36minitimer.ToLower());
        gamesnames.Add("TripleWheel".ToLower());
    }
    /// <summary>
    /// Runs before Start, so the blocking socket connect and the connection timer begin before the
    /// network test and the UI setup. The login button stays hidden until Update sees
    /// isconnectionDone.
    /// </summary>
    void Awake()
    {
        errorLabel.text = "Trying to Establishing Connection...";
        loginbutton.SetActive(false);
        connect();
    }
    /// <summary>
    /// Text after CR= in a failed command 2 reply. loginFailedMsg parses it into a message code.
    /// </summary>
    string crvalue = "";
    // Use this for initialization
    void Start()
    {
        // Forces full screen at the current display resolution. Any failure is ignored so the rest
        // of Start still runs.
        try
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        catch (Exception ex)
        {
        }
        initGamesList();
        // Keeps this object, its socket and its timers alive when MainMenu or a game scene is
        // loaded.
        DontDestroyOnLoad(this.gameObject);
        // The object tagged Disable is hidden first and shown only to carry the update message or
        // the no-connectivity message.
        showupdates = GameObject.FindGameObjectWithTag("Disable");
        showupdates.SetActive(false);

        // networkTest makes synchronous web requests, so Start can stall until they answer or
        // fail. On success the panel appears only if updateFlag was set. On failure the panel
        // explains connectivity and both buttons and the login button are hidden.
        if (networkTest())
        {
            if (updateFlag)
            {
                errorLabel.text = "";
                loginbutton.SetActive(false);
                showupdates.SetActive(true);
                buttonok.SetActive(true);
                quitapp.SetActive(false);
                updateslabel.text = "New game version is available please download and install to continue.";
            }
        }
        else
        {
            errorLabel.text = "";
            showupdates.SetActive(true);
            buttonok.SetActive(false);
            quitapp.SetActive(false);
            updateslabel.text = "Unable to connect to the server, Please check your device internet connectivity & Please Reopen the Application.";
            loginbutton.SetActive(false);
        }
        userName.text = "";
        password.text = "";
        subject = new Subject();
    }
    /// <summary>
    /// Returns true only if GetResponse returns. Any exception, such as a failed name lookup, a
    /// timeout or an HTTP error status, yields false.
    /// </summary>
    public bool netTest(String url)
    {
        try
        {
            WebRequest request = WebRequest.Create(url);
            WebResponse response = request.GetResponse();
        }
        catch (Exception ex)
        {
            return false;
        }
        return true;
    }
    public bool networkTest()
    {
        String[] websites = { "http://google.co.in", "http://www.bing.com", "http://www.ask.com" };
        bool result = false;
        // The loop stops at the first site that answers, so one success is enough and at most
        // three requests are made.
        for (int i = 0; i < websites.Count() && result == false; i++)
        {
            result = netTest(websites[i]);
        }
        return result;
    }
    /// <summary>
    /// Scans XML start elements for the first build element whose name attribute is desktop in any
    /// case, and parses its version. Any exception, such as an unreachable file, malformed XML, a
    /// missing name or a non-numeric version, is swallowed. updateFlag is set only when a version
    /// was read and differs from localversion, for example remote 36 against local 35.
    /// </summary>
    private void checkUpdates()
    {
        bool test = false;
        try
        {
            using (XmlReader reader = XmlReader.Create(xmlFileNamePath))
            {

                // test ends the loop right after the first matching build element, so later ones
                // are ignored.
                while (reader.Read() && test == false)
                {
                    if (reader.IsStartElement())
                    {

                        if (reader.Name == "build")
                        {
                            string name = reader["name"];
                            string version = reader["version"];
                            if (name.Equals("desktop", StringComparison.OrdinalIgnoreCase))
                            {
                                remoteversion = int.Parse(version);
                                test = true;
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            test = false;
        }
        if (remoteversion != localversion && remoteversion != -1)
        {
            updateFlag = true;
        }
    }

    /// <summary>
    /// Opens the download page in the system handler and hides the update panel.
    /// </summary>
    public void takeUpdates()
    {
        Application.OpenURL("http://games.example/downloads/unity/casino.apk");
        showupdates.SetActive(false);
    }



    /// <summary>
    /// Sends command 199 with sequence id 0 and a null session marker. attempt is counted here so
    /// that sendConnection can give up after MaxAttempts. processResponse case 199 stores the CSID
    /// from the reply.
    /// </summary>
    public void sendConnectionRequest()
    {
        attempt++;
        int id = 0;
        string s = "CSID=null&CN=" + 199;
        s= Base64.encode(s);
        // The length header counts the characters of the encoded string. That equals its byte
        // count because the string is written as ASCII.
        int template1 = s.Length;
        // Calling SwapEndianness before BitConverter gives big-endian header bytes on a
        // little-endian host. For example, a length of 24 is written as 00 00 00 18.
        byte[] idBytes = BitConverter.GetBytes(SwapEndianness(id));
        byte[] template1Bytes = BitConverter.GetBytes(SwapEndianness(template1));
        byte[] stringBytes = Encoding.ASCII.GetBytes(s);
        MemoryStream requestStream = new MemoryStream();
        // BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix, so the frame is
        // exactly 8 header bytes plus the payload.
        using (var writer = new BinaryWriter(requestStream))
        {
            writer.Write(idBytes);
            writer.Write(template1Bytes);
            writer.Write(stringBytes);
        }
        // MemoryStream.ToArray still works after disposing the writer closed the stream.
        byte[] data = requestStream.ToArray();
        sendDataToTCP(data);
        lastSentCommand = 199;
    }
    /// <summary>
    /// Blocking send. A failure is logged and clears connected and sets socketclosed, so Update
    /// then runs socketClosed on the main thread and heartbeats stop being sent.
    /// </summary>
    private void sendDataToTCP(Byte[] bytes)
    {
        try
        {
            clientSocket.Send(bytes);
        }
        catch (Exception ex)
        {
            logMsg("Exception while sending bytes to tcp socket" + ex.Message);
            connected = false;
            socketclosed = true;
        }
    }
    /// <summary>
    /// Called from the heartbeat timer thread. lastSentCommand becomes 3 only when no reply is
    /// pending, so a heartbeat sent between a request and its reply does not redirect that reply to
    /// the empty case 3.
    /// </summary>
    public void sendHeartBeat()
    {
        int id = seq++;
        string s = "CSID=" + sessionId;
        s += "&CN=3";
        s = Base64.encode(s);
        int template1 = s.Length;
        byte[] idBytes = BitConverter.GetBytes(SwapEndianness(id));
        byte[] template1Bytes = BitConverter.GetBytes(SwapEndianness(template1));
        byte[] stringBytes = Encoding.ASCII.GetBytes(s);
        MemoryStream requestStream = new MemoryStream();
        using (var writer = new BinaryWriter(requestStream))
        {
            writer.Write(idBytes);
            writer.Write(template1Bytes);
            writer.Write(stringBytes);
        }
        byte[] data = requestStream.ToArray();
        try
        {
            sendDataToTCP(data);
        }
        catch (Exception ex)
        {
            logMsg("SOCKET WRITE Exception for cn=3");
        }

        if (!replyPending)
        {
            lastSentCommand = 3;
        }
    }
    private void sendTableRequest(String msg)
    {
    }
    /// <summary>
    /// Sends command 2 carrying the trimmed user name and password and the ver suffix. replyPending
    /// is set before the send, so a heartbeat in between keeps lastSentCommand at 2. The reply goes
    /// to processResponse case 2, which on success sends command 4.
    /// </summary>
    public void sendLoginRequest()
    {
        int id = seq++;
        String CSID = "CSID=" + sessionId;
        string u = userName.text.Trim();
        string p = password.text.Trim();
        CSID += "&CN=" + 2 + "&UN=" + u + "&UP=" + p + "&UT=&AFF=pir" + ver;
        CSID= Base64.encode(CSID);
        int template1 = CSID.Length;
        byte[] idBytes = BitConverter.GetBytes(SwapEndianness(id));
        byte[] template1Bytes = BitConverter.GetBytes(SwapEndianness(template1));
        byte[] stringBytes = Encoding.ASCII.GetBytes(CSID);
        MemoryStream requestStream = new MemoryStream();
        using (var writer = new BinaryWriter(requestStream))
        {
            writer.Write(idBytes);
            writer.Write(template1Bytes);
            writer.Write(stringBytes);
        }
        byte[] data = requestStream.ToArray();
        replyPending = true;
        sendDataToTCP(data);
        lastSentCommand = 2;
        errorLabel.text = "Connecting....";
    }
    /// <summary>
    /// Reads one frame synchronously from the given socket. The first four bytes are discarded, the
    /// next four give the big-endian payload length, and the payload is decoded with Base64.decode
    /// into b64response.
    /// </summary>
    public void Receive(Socket client)
    {
        try
        {
            byte[] buffer = new byte[4];
            client.Receive(buffer);
            buffer = new byte[4];
            client.Receive(buffer);
            byte[] buffer2 = new byte[SwapEndianness(BitConverter.ToInt32(buffer, 0))];
            client.Receive(buffer2);
            string response1 = Encoding.ASCII.GetString(buffer2);
            String b64response = Encoding.UTF8.GetString(Base64.decode(response1));
        }
        catch (Exception e)
        {
            Debug.Log("exception : " + e);
        }

    }
    /// <summary>
    /// Synchronously reads two four-byte fields from clientSocket and converts the second in
    /// machine byte order. Any exception is swallowed.
    /// </summary>
    private void ReceiveCallback(IAsyncResult ar)
    {
        try
        {
            byte[] buffer = new byte[4];
            clientSocket.Receive(buffer);
            buffer = new byte[4];
            clientSocket.Receive(buffer);
            int id = BitConverter.ToInt32(buffer, 0);
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Reverses the four bytes of an int, which converts between host order and big-endian wire
    /// order on a little-endian host. For example, 24 (0x00000018) becomes 0x18000000. Applying it
    /// twice returns the original, so the same method both encodes and decodes.
    /// </summary>
    public static int SwapEndianness(int value)
    {
        var b1 = (value >> 0) & 0xff;
        var b2 = (value >> 8) & 0xff;
        var b3 = (value >> 16) & 0xff;
        var b4 = (value >> 24) & 0xff;

        return b1 << 24 | b2 << 16 | b3 << 8 | b4 << 0;
    }
    /// <summary>
    /// Reads a four-byte length in machine byte order, then that many bytes as ASCII text.
    /// </summary>
    private void serverResponse()
    {
        byte[] buffer = new byte[4];
        clientSocket.Receive(buffer);
        buffer = new byte[BitConverter.ToInt32(buffer, 0)];
        clientSocket.Receive(buffer);
        string response1 = Encoding.ASCII.GetString(buffer);
    }
    /// <summary>
    /// Blocking connect to url and port. url must be a literal IPv4 address, because
    /// IPAddress.Parse does no name lookup and the socket is InterNetwork. Only a connected socket
    /// starts the connection timer and the first receive. On failure the error is only logged, so
    /// no timer runs and the login button stays hidden.
    /// </summary>
    private void connect()
    {
        try
        {
            clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IPAddress ipAddress = IPAddress.Parse(url);
            int serverPort = port;
            IPEndPoint remoteEndPoint = new IPEndPoint(ipAddress, serverPort);
            clientSocket.Connect(remoteEndPoint);
            if (clientSocket.Connected)
            {
                startConnectionSchedular();
                WaitForData();
            }
        }
        catch (Exception ex)
        {
            logMsg("Socket Connection exception " + ex.Message);
        }
    }
    public void WaitForData()
    {
        try
        {
            // OnDataReceived calls this again after each completed read, so one receive is
            // outstanding at a time. Each receive gets a fresh SocketPacket that carries the
            // socket and its buffer to the callback.
            if (m_pfnCallBack == null)
            {
                m_pfnCallBack = new AsyncCallback(OnDataReceived);
            }
            SocketPacket theSocPkt = new SocketPacket();
            theSocPkt.thisSocket = clientSocket;
            // Start listening to the data asynchronously
            m_result = clientSocket.BeginReceive(theSocPkt.dataBuffer,
                                                    0, theSocPkt.dataBuffer.Length,
                                                    SocketFlags.None,
                                                    m_pfnCallBack,
                                                    theSocPkt);
        }
        catch (SocketException se)
        {
            logMsg(se.Message);
        }

    }
    /// <summary>
    /// Copies array[start] up to but not including array[end]. For example, start 0 and end 5 gives
    /// 5 bytes. An end below start makes the allocation throw.
    /// </summary>
    byte[] getByteArray(byte[] array, int start, int end)
    {
        byte[] buffer2 = new byte[end - start];
        int c = 0;
        for (int a = start; a < end; a++, c++)
        {
            buffer2[c] = array[a];
        }
        return buffer2;
    }
    /// <summary>
    /// Started from the receive thread when the session id arrives. Elapsed fires every 5000 ms on
    /// a thread-pool thread because AutoReset defaults to true. sendHTBT sends only while connected
    /// is true.
    /// </summary>
    private void startHTBTSchedular()
    {
        System.Timers.Timer t = new System.Timers.Timer();
        t.Interval = 5000;
        t.Elapsed += sendHTBT;
        t.Start();
    }
    private void sendHTBT(object sender, ElapsedEventArgs e)
    {
        if (connected)
        {
            sendHeartBeat();
        }
    }

    /// <summary>
    /// Runs on the receive thread for each decoded payload. It clears replyPending and gives the
    /// text to subject and its observers, swallowing errors there so parsing still happens. It then
    /// parses according to lastSentCommand and hands results to the main thread through flags that
    /// Update polls.
    /// </summary>
    public void processResponse(String response)
    {
        replyPending = false;
        try
        {
            subject.setResponse(response);
            subject.NotifyObservers();
        }
        catch (Exception ex)
        {
        }

        // A reply that arrives after a newer command was sent is parsed by the newer command's
        // case.
        int templateid = lastSentCommand;

        switch (templateid)
        {
            case 2:
                // For example, a reply containing CR=1&URW=250.75 sets dRealChips to 250.75,
                // parsed with the invariant culture so '.' is the decimal mark. It then records
                // the user name and requests command 4. Setting i past the end stops the loop at
                // the first URW pair.
                if (response.Contains("CR=1"))
                {
                    String[] array = response.Split('&');
                    for (int i = 0; i < array.Length; i++)
                    {
                        if (array[i].Contains("URW"))
                        {
                            dRealChips = Double.Parse(array[i].Split('=')[1], CultureInfo.InvariantCulture);
                            i = array.Length + 10;
                        }
                    }
                    userID = userName.text;
                    sendRequest(4, null, null);
                }
                else
                {
                    try
                    {
                        // Takes the text between the first CR= and the next '&'. For example,
                        // CR=23&X=1 gives 23, which loginFailedMsg later shows as Already login.
                        // With no CR= the index throws, and crvalue keeps its old value.
                        crvalue = response.Split(new string[] { "CR=" }, StringSplitOptions.None)[1].Split('&')[0];
                    }
                    catch (Exception ex)
                    {
                    }
                    isloginfailed = true;
                    logMsg("Login Failed");
                }
                break;
            case 4:
                // Only a reply containing RNAME=4 fills gameIds and signals success, so MainMenu
                // loads after the ids are stored.
                if (response.Contains("RNAME=4"))
                {
                    checkAndFetchGameInfo(response);
                    isloginsuccess = true;
                }
                break;
            case 6:
                // A join reply first sends command 7 for currentRoomName, which also sets
                // lastSentCommand to 7. For example, room RealRouletteTimer with ,timer=15 gives
                // gametime 60, timeValue 45 and t 15. Because 15 <= 60 + 9, the scene loads. A
                // timer of 80 in that room exceeds 69, so no load is signalled.
                if (response.Contains("RNAME=6"))
                {
                    sendSitin(currentRoomName);
                    int t = 0;
                    try
                    {
                        if (response.Contains(",timer="))
                        {
                            timeValue = int.Parse(response.Split(new string[] { ",timer=" }, StringSplitOptions.None)[1].Split(',')[0]);
                            t = timeValue;
                            // This switch is case-sensitive and covers only the two timer rooms.
                            // Any other room keeps the previous gametime, which starts at -1.
                            switch (currentRoomName)
                            {
                                case rouletteTimer:
                                    gametime = rouletteTimer_gametime;
                                    break;
                                case roulette36minitimer:
                                    gametime = roulette36minitimer_gametime;
                                    break;
                                default:
                                    break;
                            }
                            effectstime = 9;
                            // Whether or not N is below gametime, timeValue becomes gametime - N
                            // and the stopwatch restarts. For example, 60 - 70 gives -10, a
                            // negative value that setWlgLucky36TimerValue and setMiniTimerValue
                            // test for.
                            if (timeValue < gametime)
                            {
                                timeValue = gametime - timeValue;
                                st = Stopwatch.StartNew();
                            }
                            else
                            {
                                timeValue = gametime - timeValue;
                                st = Stopwatch.StartNew();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    // timergames holds lower-case names, so this check ignores case. t stays 0
                    // when the reply has no timer, and that passes only when gametime +
                    // effectstime is not negative.
                    if (timergames.Contains(currentRoomName.ToLower()))
                    {
                        if (t <= (gametime + effectstime))
                        {
                            totflag = false;
                            isloadgamesucess = true;
                        }
                    }
                    else
                    {
                        isloadgamesucess = true;
                    }
                }
                break;
            case 9:
                {
                    // After command 9, the balance is updated only if the reply has RNAME=20 and a
                    // URW value. The value is read up to the next '&' with the invariant culture.
                    if (response.Contains("RNAME=20"))
                    {
                        if (response.Contains("URW="))
                        {
                            dRealChips = Double.Parse(response.Split(new string[] { "URW=" }, StringSplitOptions.None)[1].Split('&')[0], CultureInfo.InvariantCulture);
                        }
                    }
                    break;
                }
            case 3:
                break;
            case 5:
                break;
            case 199:
                // Takes the value after the first '=' of the first pair containing CSID, so
                // CSID=ab12&CN=199 gives ab12. Only this case sets connected and isconnectionDone
                // and starts heartbeats. sendConnection stops retrying once sessionId is
                // non-blank.
                if (response.Contains("CSID"))
                {
                    String[] array2 = response.Split('&');
                    for (int i = 0; i < array2.Length; i++)
                    {
                        if (array2[i].Contains("CSID"))
                        {
                            sessionId = array2[i].Split('=')[1];
                            connected = true;
                            isconnectionDone = true;
                            startHTBTSchedular();
                            i = array2.Length + 10;
                        }
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Searches '&amp;'-separated entries containing =id= and splits each one by ','. The id is the
    /// text after id= in the field containing =id=. The entry matches only if some field's value
    /// after its first '=' equals gamename, ignoring case. For example, gamename triplewheel and
    /// entry t=id=101,n=TripleWheel store gameIds[triplewheel] = 101. One-character ids are not
    /// stored, and a later matching entry overwrites an earlier one.
    /// </summary>
    private void fetchGameIDFromResponse(String response, String gamename)
    {

        String toCheck = gamename;
        try
        {
            String[] op = response.Split('&');
            for (int i = 0; i < op.Length; i++)
            {
                if (op[i].Contains("=id="))
                {
                    String oo = op[i];
                    bool trueorfalse = false;
                    // gamename is already lower-case, so this is a case-insensitive substring
                    // test. It only narrows the entries; the exact field comparison below decides
                    // the match.
                    if (oo.ToLower().Contains(gamename))
                    {
                        string[] parts = oo.Split(',');
                        string gameIDFromResponse = "";
                        try
                        {
                            for (int k = 0; k < parts.Length; k++)
                            {
                                if (parts[k].Contains("=id="))
                                {
                                    gameIDFromResponse = parts[k].Split(new string[] { "id=" }, StringSplitOptions.None)[1];
                                }
                                if (parts[k].ToLower().Contains(gamename.ToLower()))
                                {
                                    string kk = parts[k].Split(new string[] { "=" }, StringSplitOptions.None)[1];
                                    if (kk.ToLower().Equals(gamename.ToLower()))
                                    {
                                        trueorfalse = true;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logMsg("exception jordan:" + ex);
                        }
                        if (gamename.Length > 1 && gameIDFromResponse.Length > 1)
                        {
                            if (trueorfalse)
                            {
                                gameIds[toCheck.Trim().ToLower()] = gameIDFromResponse;
                            }
                        }
                    }
                }
            }
        }
        catch(Exception e)
        {
            Debug.Log("exception came jordan:" + e);
        }
    }
    /// <summary>
    /// Runs each known game name against the command 4 reply. Names absent from the reply leave
    /// their earlier gameIds entries unchanged.
    /// </summary>
    private void checkAndFetchGameInfo(String response)
    {
        for (int i = 0; i < gamesnames.Count; i++)
        {
            string gamename = gamesnames[i];
            fetchGameIDFromResponse(response, gamename);
        }
    }
    /// <summary>
    /// Maps the CR code from the last failed login to a message. An empty or non-numeric crvalue
    /// leaves the default 100, so msg is shown.
    /// </summary>
    private void loginFailedMsg(String msg)
    {
        int errorNumber = 100;
        try
        {
            errorNumber = int.Parse(crvalue);
        }
        catch (Exception ex)
        {
        }
        if (errorNumber == 0 || errorNumber == 29)
        {
            errorLabel.text = "Invalid user details";
        }
        else if (errorNumber == 23)
        {
            errorLabel.text = "Already login";
        }
        else if (errorNumber == 35)
        {
            errorLabel.text = "Affiliate mismatch";
        }
        else
        {
            errorLabel.text = msg;
        }
    }
    /// <summary>
    /// Called from Update on the main thread after the command 4 reply has filled gameIds.
    /// </summary>
    private void loginSuccess()
    {
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Socket callback for each completed receive. A read of zero bytes means the server closed the
    /// connection, so it flags socketclosed and does not re-arm. Otherwise the new bytes join
    /// rxBuffer, every complete frame is cut from the front, and partial frames wait for later
    /// reads.
    /// </summary>
    public void OnDataReceived(IAsyncResult asyn)
    {
        try
        {
            SocketPacket theSockId = (SocketPacket)asyn.AsyncState;
            int iRx = theSockId.thisSocket.EndReceive(asyn);
            if (iRx <= 0)
            {
                logMsg("OnDataReceived: Socket has been closed by server");
                connected = false;
                socketclosed = true;
                return;
            }
            rxBuffer.AddRange(getByteArray(theSockId.dataBuffer, 0, iRx));
            // For example, with 30 bytes buffered and a length field of 20, one 28-byte frame is
            // processed and 2 bytes remain for the next header. With only 20 bytes buffered, the
            // loop breaks and waits.
            while (rxBuffer.Count >= 8)
            {
                byte[] bytes = rxBuffer.ToArray();
                // Bytes 4 to 7 hold the big-endian payload length. Bytes 0 to 3, the sequence id,
                // are skipped.
                totalToRead = CSharpSocket.SwapEndianness(BitConverter.ToInt32(bytes, 4));
                if (bytes.Length - 8 < totalToRead)
                {
                    break;
                }
                appendResult(Encoding.ASCII.GetString(bytes, 8, totalToRead));
                rxBuffer.RemoveRange(0, 8 + totalToRead);
                // The payload is decoded with Base64.decode and read as UTF-8 before dispatch. If
                // decoding or processing fails, the error is logged and the frame is still
                // dropped, so one bad frame does not stall the stream.
                if (recievedData.Length > 0)
                {
                    try
                    {
                        recievedData = System.Text.Encoding.UTF8.GetString(Base64.decode(recievedData));
                        processResponse(recievedData);
                    }
                    catch (Exception ex)
                    {
                        logMsg("Exception while processing response " + ex.Message);
                    }
                }
                // Cleared after each frame so that appendResult never joins two payloads.
                recievedData = "";
            }
            rcount = rxBuffer.Count;
            // The receive is re-armed only after all complete frames are handled, so frames are
            // processed in order, one callback at a time.
            WaitForData();
        }
        catch (System.ObjectDisposedException)
        {
            logMsg("01\nOnDataReceived: Socket has been closed\n");
        }
        catch (SocketException se)
        {
            logMsg(se.Message);
        }

    }
    public void appendResult(String result)
    {
        recievedData += result;
    }
    private void logMsg(String msg)
    {
        Debug.Log("<<Log>>" + msg);
    }
    /// <summary>
    /// Unity calls this before exit, and quitApp and socketClosed call it directly. Logout,
    /// disconnect and close each sit in their own try, so a failed step does not skip the next.
    /// </summary>
    public void OnApplicationQuit()
    {
        try
        {
            sendLogoutRequest();
        }
        catch (Exception ex)
        {
        }
        try
        {
            if (clientSocket.Connected)
            {
                clientSocket.Disconnect(false);
            }
        }
        catch (Exception ex)
        {
        }
        try
        {
            clientSocket.Close();
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Also reached from Update when the connection attempts run out.
    /// </summary>
    public void quitApp()
    {
        Debug.Log("quitapp called");
        OnApplicationQuit();
        clientSocket.Close();
        Application.Quit();
    }
    /// <summary>
    /// Closes the socket and destroys this persistent object before loading scene index 0. The
    /// static gameIds and subject survive.
    /// </summary>
    public void reLoadLoginScreen()
    {
        loginFlag = false;
        connected = false;
        socketclosed = false;
        try
        {
            clientSocket.Close();
        }
        catch (Exception ex)
        {
        }
        Destroy(this.gameObject);
        Application.LoadLevel(0);
    }
    /// <summary>
    /// Run from Update after a failed send or a server close. It performs the quit shutdown, then
    /// loads the scene named Loading; this object survives the load.
    /// </summary>
    private void socketClosed()
    {
        OnApplicationQuit();
        try
        {
            Application.LoadLevel("Loading");
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Main-thread side of the thread handoff. Each flag is cleared before its action runs, so each
    /// setting triggers the action once, except socketclosed, which is cleared after socketClosed
    /// returns.
    /// </summary>
    private void Update()
    {
        if (isloginsuccess)
        {
            isloginsuccess = false;
            loginSuccess();
        }
        if (isloginfailed)
        {
            isloginfailed = false;
            loginFailedMsg("Login Failed");
        }
        if (isloadgamesucess)
        {
            isloadgamesucess = false;
            loadGame();
        }
        if (socketclosed)
        {
            socketClosed();
            socketclosed = false;
        }
        if (isconnectionDone)
        {
            isconnectionDone = false;
            readyTOLogin();
        }
        if (isconnectionFailed)
        {
            isconnectionFailed = false;
            quitApp();
        }
    }
    private void readyTOLogin()
    {
        loginbutton.SetActive(true);
        errorLabel.text = "Please Try Login";
    }
    /// <summary>
    /// currentRoomName must name a scene; it is set by sendGameJoinRequest.
    /// </summary>
    private void loadGame()
    {
        SceneManager.LoadScene(currentRoomName);
    }
    /// <summary>
    /// Sends command 7 with MV=10, the current dRealChips as MAMT and the table id for gamename,
    /// which is empty if unknown. processResponse has no case for 7, so its reply reaches only
    /// subject's observers.
    /// </summary>
    public void sendSitin(String gamename)
    {
        String gameid = getGameId(gamename);
        String s = "CSID=" + sessionId;
        s += "&CN=" + 7 + "&MV=" + 10 + "&MAMT=" + dRealChips + "&MPOS=" + 0 + "&TID=" + gameid + "&MD=null";
        writeRequest(s, 7);
    }
    private void sendLogoutRequest()
    {
        string s = "CSID=" + sessionId;
        s += "&CN=" + 15;
        writeRequest(s, 15);
    }
    /// <summary>
    /// Sends a command 7 message with MV=9 but passes 9 to writeRequest. lastSentCommand therefore
    /// becomes 9, replyPending is set, and the reply goes to processResponse case 9 for the balance
    /// update.
    /// </summary>
    public void leaveTable(String gamename)
    {
        String gameid = getGameId(gamename);
        String s = "CSID=" + sessionId;
        s += "&CN=" + 7 + "&MV=" + 9 + "&TID=" + gameid + "&MAMT=0&MPOS=0&MD=null";
        writeRequest(s, 9);
    }
    /// <summary>
    /// Builds the payload for commands 4, 6 and 7. Command 5 and any other number send nothing.
    /// </summary>
    public void sendRequest(int command, String gamename, String MD)
    {
        switch (command)
        {
            case 4:
                string s = "CSID=" + sessionId;
                // The expression + +4 is unary plus on 4, so the text is CN=4.
                s += "&CN=" + +4 + "&MASK=0";
                writeRequest(s, command);
                break;
            case 6:
                {

                    // The id must be numeric for int.Parse. The request is sent only for ids of
                    // two or more characters.
                    String gameId = getGameId(gamename);
                    currentTid = int.Parse(gameId);
                    if (gameId.Length > 1)
                    {
                        String st = "CSID=" + sessionId;
                        st += "&CN=" + 6 + "&TID=" + gameId + ver;
                        writeRequest(st, command);
                    }
                    break;
                }
            case 7:
                {
                    String gameId = getGameId(gamename);
                    s = "CSID=" + sessionId;
                    // MD is inserted as given. A null MD appends nothing, because string
                    // concatenation treats null as empty.
                    s += "&CN=" + 7 + "&MV=" + 50 + "&MAMT=0.0&MPOS=0&MTEAM=0&GRID=-1&TID=" + gameId + "&MD=" + MD;
                    writeRequest(s, command);
                    break;
                }
            case 5:
                break;
        }
    }
    /// <summary>
    /// Trims and lower-cases the name to match gameIds keys, and returns an empty string when no id
    /// is known. A null gamename throws.
    /// </summary>
    private String getGameId(String gamename)
    {
        string result = "";
        gamename = gamename.Trim().ToLower();
        if (gameIds.ContainsKey(gamename))
        {
            result = gameIds[gamename];
        }
        return result;
    }
    public void sendGameJoinRequest(String gamename)
    {
        // Set before sending because the join reply uses it for the sitin, the timer and the scene
        // load.
        currentRoomName = gamename;
        sendRequest(6, gamename, null);
    }

    /// <summary>
    /// Shared framing for session commands. It takes the next seq as the id, encodes str, prepends
    /// the id and length headers, sends the frame, and records the command.
    /// </summary>
    private void writeRequest(string str, int command)
    {
        int id = seq++;
        string s = str;
        s = Base64.encode(s);
        int template1 = s.Length;
        byte[] idBytes = BitConverter.GetBytes(SwapEndianness(id));
        byte[] template1Bytes = BitConverter.GetBytes(SwapEndianness(template1));
        byte[] stringBytes = Encoding.ASCII.GetBytes(s);
        MemoryStream requestStream = new MemoryStream();
        using (var writer = new BinaryWriter(requestStream))
        {
            writer.Write(idBytes);
            writer.Write(template1Bytes);
            writer.Write(stringBytes);
        }
        byte[] data = requestStream.ToArray();
        // These are the commands whose replies processResponse parses, so heartbeats must not
        // overwrite lastSentCommand until the reply arrives.
        if (command == 4 || command == 6 || command == 9)
        {
            replyPending = true;
        }
        sendDataToTCP(data);
        lastSentCommand = command;
    }


    public int Rouletteminitimervalue
    {
        get
        {
            return rouletteminitimervalue;
        }
    }


    public int Specialroulette12value
    {
        get
        {
            return specialroulette12value;
        }
    }
    public int Amtimervalue
    {
        get
        {
            return amtimervalue;
        }
    }

    public int Lucky36timervalue
    {
        get
        {
            return lucky36timervalue;
        }
    }
    public int WlgLucky36timervalue
    {
        get
        {
            return wlglucky36timervalue;
        }
    }
    public int getTimeValue
    {
        get
        {
            return timeValue;
        }
    }

    public int GameTime
    {
        get
        {
            return gametime;
        }
    }
    public int EffectsTime
    {
        get
        {
            return effectstime;
        }
    }
    public void ResetStopwatch()
    {
        st = Stopwatch.StartNew();
    }
    /// <summary>
    /// waitFlag is false while the check runs. If v + timeValue reaches 64, the countdown restarts
    /// from 0 with a new stopwatch. For example, timeValue 45 with v 20 gives 65 and resets, while
    /// v 18 gives 63 and leaves it unchanged.
    /// </summary>
    public void setLucky36TimerValue(int v)
    {
        waitFlag = false;
        if (((v + timeValue) >= lucky36timervalue))
        {
            timeValue = 0;
            st = Stopwatch.StartNew();
            totflag = false;
        }
        waitFlag = true;
    }
    /// <summary>
    /// Threshold 69. A second reset applies when timeValue is negative and v cancels it exactly,
    /// for example timeValue -10 with v 10.
    /// </summary>
    public void setWlgLucky36TimerValue(int v)
    {
        waitFlag = false;
        if (((v + timeValue) >= wlglucky36timervalue))
        {
            timeValue = 0;
            st = Stopwatch.StartNew();
            totflag = false;
        }
        else if ((timeValue < 0) && (v + timeValue) == 0)
        {
            timeValue = 0;
            st = Stopwatch.StartNew();
            totflag = false;
        }
        waitFlag = true;
    }
    /// <summary>
    /// Threshold 74. For example, timeValue 45 with v 30 gives 75, so the countdown resets to 0.
    /// </summary>
    public void setTimeValue(int v)
    {
        waitFlag = false;
        if (((v + timeValue) >= amtimervalue))
        {
            timeValue = 0;
            st = Stopwatch.StartNew();
            totflag = false;
        }
        waitFlag = true;
    }
    /// <summary>
    /// Threshold 44. For example, timeValue 30 with v 14 reaches it and resets.
    /// </summary>
    public void setTimeValue12(int v)
    {
        waitFlag = false;
        if (((v + timeValue) >= specialroulette12value))
        {
            timeValue = 0;
            st = Stopwatch.StartNew();
            totflag = false;
        }
        waitFlag = true;
    }

    /// <summary>
    /// Threshold 49, with the same exact-cancel reset for a negative timeValue as
    /// setWlgLucky36TimerValue.
    /// </summary>
    public void setMiniTimerValue(int v)
    {
        waitFlag = false;
        if (((v + timeValue) >= rouletteminitimervalue))
        {
            timeValue = 0;
            st = Stopwatch.StartNew();
            totflag = false;
        }
        else if ((timeValue < 0) && (v + timeValue) == 0)
        {
            timeValue = 0;
            st = Stopwatch.StartNew();
            totflag = false;
        }
        waitFlag = true;
    }
    /// <summary>
    /// sendConnection sends while attempt &lt;= 20, and each send raises attempt. Up to 21 requests
    /// therefore go out before it gives up.
    /// </summary>
    private int MaxAttempts = 20;
    private int attempt = 0;
    private System.Timers.Timer conTimer;
    private bool isconnectionDone = false;
    private bool isconnectionFailed = false;
    /// <summary>
    /// Sends command 53 with the given fields. processResponse has no case for 53, so the reply
    /// reaches only subject's observers. replyPending is not set, so a heartbeat can replace
    /// lastSentCommand.
    /// </summary>
    public void sendChangePasswordRequest(String username, String oldpassword, String newpwd, String repeatPwd)
    {
        int id = seq++;
        String s = "CSID=" + sessionId + "&UN=" + username + "&UP=" + oldpassword + "&NP1=" + newpwd + "&NP2=" + repeatPwd + "&CN=" + 53;
        s = Base64.encode(s);
        int template1 = s.Length;
        byte[] idBytes = BitConverter.GetBytes(SwapEndianness(id));
        byte[] template1Bytes = BitConverter.GetBytes(SwapEndianness(template1));
        byte[] stringBytes = Encoding.ASCII.GetBytes(s);
        MemoryStream requestStream = new MemoryStream();
        using (var writer = new BinaryWriter(requestStream))
        {
            writer.Write(idBytes);
            writer.Write(template1Bytes);
            writer.Write(stringBytes);
        }
        byte[] data = requestStream.ToArray();
        try
        {
            sendDataToTCP(data);
        }
        catch (Exception ex)
        {
            logMsg("SOCKET WRITE Exception for cn=" + 53);
        }

        lastSentCommand = 53;
    }
    /// <summary>
    /// The first attempt fires only after 5000 ms, so nothing is sent at connect time.
    /// </summary>
    private void startConnectionSchedular()
    {
        conTimer = new System.Timers.Timer();
        conTimer.Interval = 5000;
        conTimer.Elapsed += sendConnection;
        conTimer.Start();
    }
    /// <summary>
    /// Runs every five seconds on a timer thread. While there is no session id and attempts remain,
    /// it resends command 199. Once attempt passes 20, it stops and sets isconnectionFailed so that
    /// Update quits. Once sessionId is non-blank, it only stops the timer.
    /// </summary>
    private void sendConnection(object sender, ElapsedEventArgs e)
    {
        if (sessionId.Trim().Length <= 0 && attempt <= MaxAttempts)
        {
            logMsg("attempt " + attempt + "/" + MaxAttempts);
            sendConnectionRequest();
        }
        else if (attempt > MaxAttempts)
        {
            logMsg("Max Attempts Reached");
            try
            {
                conTimer.Stop();
            }
            catch (Exception ex)
            {
                Debug.Log("ex for stop " + ex);
            }
            isconnectionFailed = true;
        }
        else
        {
            conTimer.Stop();
        }
    }
}
