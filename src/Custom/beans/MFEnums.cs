/*
 * Defines the numeric message codes, response keys and action codes for the table game, plus a
 * lookup that turns an action code into a display label. MFMsg and MFMsgTypes carry the same
 * numbers under different names, so either can be matched against the same code. Only MFMsgTypes
 * has code 105.
 */
namespace Custom.beans
{
    /// <summary>
    /// Not every value is a single bit (36, 2046, 2049), so codes are matched by equality, not by
    /// masking. Unknown at -1 lies outside every code in MFMsgTypes.
    /// </summary>
    public enum MFMsg
    {
        Unknown = -1,
        GameOver = 0,
        Deal = 2,
        Play = 4,
        SetDealerCard = 8,
        TableOpened = 16,
        TableLeft = 32,
        ResetTable = 36,
        SeatTaken = 64,
        RejoinTable = 1024,
        GameCantStart = 2046,
        StartGame = 2048,
        LastDealResponse = 2049,
        TimedOut = 4096
    }

    internal class MFMsgTypes
    {

        public const int _gameOverResponse = 0;
        public const int _anteResponse = 2;
        public const int _playResponse = 4;
        public const int _setDealerCard = 8;
        public const int _tableOpened = 16;
        public const int _leftTable = 32;
        public const int _resetTable = 36;
        public const int _tookSeat = 64;
        /// <summary>
        /// Code 105 has no MFMsg member, so casting 105 to MFMsg gives an unnamed value rather than
        /// Unknown.
        /// </summary>
        public const int _kickoutUser = 105;
        public const int _rejoinTable = 1024;
        public const int _gameCantBeStarted = 2046;
        public const int _startGame = 2048;
        public const int _lastAnteResponse = 2049;
        public const int _timedOut = 4096;
    }

    internal class MiniFlushResponseConstants
    {
        public const string _roomname = "TeenPati";
        public const string _status = "status";
        public const string _comment = "comment";

        public const string _JOIN = "JOIN_RES";
        public const string _NEWJOIN = "NEWJOIN";
        public const string _VIEWCARDS = "VC";
        public const string _STARTTHEGAME = "SG";
        public const string _TABLESLIST = "TL";
        public const string _TABLEINFO = "TIR";
        public const string _CURRENTURN = "CT";
        public const string _TIMEDOUTANDPACKED = "TOP";
        public const string _CONNECTION = "CON";
        public const string _BOOTINFO = "BI";

        public const string _allotedseat = "allotedseat";
        public const string _time = "time";
        public const string _currentturnposition = "cutp";
        public const string _actions = "acs";
        public const string _positioon = "pos";
        public const string _name = "name";
        public const string _realchips = "rc";

        public const int _success = 100;
        public const int _fail = 401;

    }

    #region Actions

    internal class MiniFlushActionConstants
    {
        public const int _NONE = 0;
        public const int _PLAY = 1;
        public const int _DEAL = 2;
        public const int _FOLD = 3;
        public const int _DOUBLE = 4;
        public const int _CLEAR = 5;



        /// <summary>
        /// Returns the label shown for an action code. The labels differ from the constant names:
        /// getAction(1) gives "BLIND" and getAction(4) gives "SLIDESHOW". A code outside 0 to 5,
        /// such as 9, matches no case and keeps the initial "NONE".
        /// </summary>
        public static string getAction(int value)
        {
            string rValue = "NONE";
            switch (value)
            {
                case _NONE: rValue = "NONE"; break;
                case _PLAY: rValue = "BLIND"; break;
                case _DEAL: rValue = "CALL"; break;
                case _FOLD: rValue = "PACK"; break;
                case _DOUBLE: rValue = "SLIDESHOW"; break;
                case _CLEAR: rValue = "SHOW"; break;
            }
            return rValue;
        }
    }

    #endregion
}
