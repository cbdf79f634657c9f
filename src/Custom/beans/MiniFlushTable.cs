/*
 * Holds one table's game state on top of PokerTable: players keyed by string with MiniFlushPlayer
 * values, the dealer and own seat, the hand id, bet limits and a list of tables. Three reset
 * methods clear this state at different depths. A value of -1 marks an unknown seat or win type,
 * and "--" marks an unknown hand id.
 */
using System.Collections.Generic;

namespace Custom.beans
{
    class MiniFlushTable : PokerTable
    {
        string tableid;
        private Dictionary<string, LinkedList<string>> tablesList = new Dictionary<string, LinkedList<string>>();
        private int dealerPositon = -1;
        bool firstRoundDone;
        int wintype;
        int selfPosition;
        int cardsshowncount;
        string handId;
        /// <summary>
        /// Static and read only in the constructor, so it must be set before a table is created.
        /// Later changes do not reach tables that already exist.
        /// </summary>
        public static int baseTime;
        double minbet;
        double maxbet;
        public MiniFlushTable()
        {
            PlayerDetails = new Dictionary<string, object>();
            tablesList = new Dictionary<string, LinkedList<string>>();
            firstRoundDone = false;
            wintype = -1;
            selfPosition = -1;
            ClockTime = baseTime;
            AnimationTime = 15;
            handId = "--";
        }   
        /// <summary>
        /// Clears round and player state but keeps dealerPositon, unlike resetExceptSelf. Both
        /// resets leave tableid, minbet, maxbet and Cardsshowncount as they were.
        /// </summary>
        public void reset() {
            PlayerDetails = new Dictionary<string, object>();
            PlayersList = new LinkedList<string>();
            TotalBet = 0f;
            PotValue = 0f;
            ActivePlayer = "";
            GameStarted = false;
            TimerBased = false;
            TimerTick = -1;
            TabledId = "NONE";
            wintype = -1;
            firstRoundDone = false;
            selfPosition = -1;
            handId = "--";
            tablesList = new Dictionary<string, LinkedList<string>>();
        }
        /// <summary>
        /// Same as reset, except that it keeps SelfPosition and sets dealerPositon back to -1
        /// instead.
        /// </summary>
        public void resetExceptSelf()
        {
            PlayerDetails = new Dictionary<string, object>();
            PlayersList = new LinkedList<string>();
            TotalBet = 0f;
            PotValue = 0f;
            ActivePlayer = "";
            GameStarted = false;
            TimerBased = false;
            TimerTick = -1;
            TabledId = "NONE";
            wintype = -1;
            firstRoundDone = false;
            dealerPositon = -1;
            handId = "--";
            tablesList = new Dictionary<string, LinkedList<string>>();
        }
        /// <summary>
        /// Replaces only the two player collections, leaving pot, bets and positions untouched.
        /// </summary>
        public void resetPlayerDetails()
        {
            PlayerDetails = new Dictionary<string, object>();
            PlayersList = new LinkedList<string>();
        }

        public void setTableId(string tid) {
            this.tableid = tid;
        }
        public string getTableId() {
            return tableid;
        }
        public Dictionary<string, LinkedList<string>> TablesList { get => tablesList; set => tablesList = value; }
        public int Cardsshowncount { get => cardsshowncount; set => cardsshowncount = value; }
        public int SelfPosition { get => selfPosition; set => selfPosition = value; }
        public int Wintype { get => wintype; set => wintype = value; }
        public int DealerPositon { get => dealerPositon; set => dealerPositon = value; }

        /// <summary>
        /// Scans PlayerDetails in dictionary order and returns the name of the first player whose
        /// Position equals pos, or "" when none does. Every value must be a MiniFlushPlayer or the
        /// cast throws.
        /// </summary>
        public string getPlayerNameByPosition(int pos)
        {
            string rName ="";
            foreach (KeyValuePair<string, object> pl in PlayerDetails)
            {
                MiniFlushPlayer mp = (MiniFlushPlayer)pl.Value;
                if (mp.Position == pos)
                {
                    rName = mp.Name;
                    break;
                }
            }
            return rName;
        }

        public string HandId { get => handId; set => handId = value; }
        public double Maxbet { get => maxbet; set => maxbet = value; }
        public double Minbet { get => minbet; set => minbet = value; }
    }
}
