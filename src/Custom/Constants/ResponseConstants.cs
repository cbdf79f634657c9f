/*
 * Groups constants for reading responses: short string keys in KatiResponseVarConstants, integer
 * codes for bet types and user states, a minimum bet, and string codes for replies and events.
 * KatiResponseConstants inherits the two shared codes of ResponseConstants. The classes hold no
 * logic, and the minimum bet is the only member that is a mutable static field rather than a
 * constant.
 */
namespace Custom.Constants
{

    /// <summary>
    /// All values in this class are distinct, though some are prefixes of others ("pos" and "poss",
    /// "st" and "sta"), so lookups need exact matches rather than prefix tests.
    /// </summary>
    internal class KatiResponseVarConstants
    {

        public const string _tables = "ts";
        public const string _tableid = "tid";
        public const string _usercount = "uc";
        public const string _status = "st";
        public const string _players = "pls";
        public const string _gameid = "gid";
        public const string _name = "na";
        public const string _betflag = "bf";
        public const string _initalround = "ir";
        public const string _position = "pos";
        public const string _realchips = "rc";
        public const string _state = "sta";
        public const string _adjustedusers = "au";
        public const string _gamestarted = "gs";
        public const string _positions = "poss";
        public const string _kati = "k";
        public const string _dealer = "d";
        public const string _uout = "u";
        public const string _out = "o";
        public const string _in = "i";
        public const string _timer = "tm";
        public const string _katiuout = "ku";
        public const string _totaluout = "tu";
        public const string _katicard = "kc";
        public const string _inwinperc = "iwp";
        public const string _outwinperc = "owp";
        public const string _selfpos = "sp";
        public const string _incards = "ic";
        public const string _outcards = "oc";
        public const string _katiarrived = "ka";
        public const string _wintype = "wt";
        public const string _totalwinonin = "twi";
        public const string _totalwinonout = "two";
        public const string _totalout = "to";
        public const string _totalin = "ti";
        public const string _handid = "hid";
        public const string _inplayersnames = "ipn";
        public const string _inplayersamount = "ipa";
        public const string _outplayersnames = "opn";
        public const string _outplayersamount = "opa";
        public const string _username = "un";
        public const string _gametime = "gt";
        public const string _gameover = "go";
        public const string _idleleft = "il";
    }
    internal class KatiBetTypeConstants
    {
        /// <summary>
        /// The codes are not contiguous (0, then 2 to 4), so they cannot serve as dense array
        /// indexes without leaving a gap.
        /// </summary>
        public const int _IN = 0;
        public const int _UOUT = 2;
        public const int _INALL = 3;
        public const int _VADDU = 4;
    }
    internal class KatiBetConstants
    {
        /// <summary>
        /// Static but neither const nor readonly, so any code can change the minimum at runtime,
        /// and readers see the current value rather than one fixed at compile time.
        /// </summary>
        public static int _MINBET = 100;
    }
    internal class KatiUserState
    {
        /// <summary>
        /// State codes run from 0 to 5, while Player starts with State -1, which matches none of
        /// them.
        /// </summary>
        public const int _ACTIVE = 0;
        public const int _INACTIVE = 1;
        public const int _LEFTROOM = 2;
        public const int _REJOINED = 3;
        public const int _SPECTATOR = 4;
        public const int _LEFTGAME = 5;
    }

    internal class ResponseConstants
    {
        public const string _RECEIVE_CHIPS = "chips";
        public const string _RECEIVE_HEARTBEAT = "CHTBT";

    }

    /// <summary>
    /// Inherits _RECEIVE_CHIPS and _RECEIVE_HEARTBEAT, so all reply codes can be named through this
    /// one class.
    /// </summary>
    internal class KatiResponseConstants : ResponseConstants
    {
        public const string _JOIN = "JR";
        public const string _BETFLAG = "BA"; 
        public const string _BETCALL = "BCR";
    }

    /// <summary>
    /// The class is abstract and holds only constants, so it cannot be created and serves purely as
    /// a name scope.
    /// </summary>
    internal abstract class KatiEventResponses
    {
        public const string _START_THE_GAME = "SG";
        public const string _ROUND_RESULT = "RR";
        /// <summary>
        /// _NEWGAMEALERT and _NEWGAMESTARTALERT below both hold "NGS", so a received code cannot
        /// tell them apart, and the two cannot be case labels in the same switch.
        /// </summary>
        public const string _NEWGAMEALERT = "NGS";
        public const string _NEWJOIN = "NJ";
        public const string _NEW_BETCALL = "NC";
        public const string _TABLEINFO = "TI";
        public const string _BETFLAG_RES = "BFR";
        public const string _LISTTABLES_RES = "LTSR";
        public const string _LISTTABLE_RES = "LTR";
        public const string _INPLAYERSLIST_RES = "IPR";
        public const string _OUTPLAYERSLIST_RES = "OPR";
        public const string _TABLECONNECTION_RES = "TCR";
        public const string _SELFPOSITION_RES = "SPR";
        public const string _CHIPS = "CPR";
        public const string _REMOVE_USER = "RU";
        public const string _REMOVE_USER_PRESENCE = "RUP";
        public const string _TIMER_RES = "TMR";
        public const string _NEWGAMESTARTALERT = "NGS";
        public const string _TABLEINFO_FINAL = "TIF";
        public const string _USER_PRESENCE_RESPONSE = "UPR";
        public const string _DEALEDCARDS_RES = "DCR";
        public const string _AM_I_ELIGIBLE_FOR_TABLECONNECTION_RES = "ATR";
        public const string _IDLE_PLAYSLEFT = "IP";
        public const string _CLOSETABLE = "CLOSETABLE";
    }

}
