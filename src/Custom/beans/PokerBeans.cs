/*
 * Holds the plain data objects of a card table: BetDetails records one bet, Player carries a
 * participant's chips, cards, bets and histories, MiniFlushPlayer adds nothing to Player, and
 * PokerTable keeps the table's players and timing. PokerTable stores players in a string-keyed
 * dictionary typed as object and finds one by name by casting each value back to Player. Every
 * collection is created empty in the constructors, so a new object has no null lists until a
 * setter assigns one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Object = System.Object;

namespace Custom.beans
{
    /// <summary>
    /// All three properties are private, so outside code can set the values only through the
    /// constructor and cannot read them back.
    /// </summary>
    internal class BetDetails
    {
        int betType;
        private int BetType
        {
            get
            {
                return betType;
            }
            set
            {
                this.betType = value;
            }
        }
        double betAmount;
        private double BetAmount
        {
            get
            {
                return betAmount;
            }
            set
            {
                this.betAmount = value;
            }
        }
        int betPosition;
        private int BetPosition
        {
            get
            {
                return betPosition;
            }
            set
            {
                this.betPosition = value;
            }
        }


        /// <summary>
        /// Takes the three values in order, with no checks on type, amount or position.
        /// </summary>
        public BetDetails(int betType, double betAmount, int betPosition)
        {
            this.betType = betType;
            this.betAmount = betAmount;
            this.betPosition = betPosition;
        }
    }

    internal class Player
    {

        private LinkedList<String> cards;
        /// <summary>
        /// The setter stores whatever reference it is given, including null, so the constructor's
        /// empty list is only a starting value.
        /// </summary>
        public LinkedList<string> Cards
        {
            get
            {
                return cards;
            }
            set
            {
                this.cards = value;
            }
        }
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                this.name = value;
            }
        }

        private string displayName;
        public string DisplayName
        {
            get
            {
                return displayName;
            }
            set
            {
                this.displayName = value;
            }
        }

        private int type;
        public int Type
        {
            get
            {
                return type;
            }
            set
            {
                this.type = value;
            }
        }

        int state;
        public int State
        {
            get
            {
                return state;
            }
            set
            {
                this.state = value;
            }
        }
        bool gender;
        public bool Gender
        {
            get
            {
                return gender;
            }
            set
            {
                this.gender = value;
            }
        }
        double playChips;
        public double PlayChips
        {
            get
            {
                return playChips;
            }
            set
            {
                this.playChips = value;
            }
        }
        double realChips;
        public double RealChips
        {
            get
            {
                return realChips;
            }
            set
            {
                this.realChips = value;
            }
        }
        private LinkedList<String> tableids;
        public LinkedList<string> Tableids
        {
            get
            {
                return tableids;
            }
            set
            {
                this.tableids = value;
            }
        }

        /// <summary>
        /// Kept apart from PokerTable.TotalBet; nothing in these classes adds one to the other.
        /// </summary>
        double totalBet;
        public double TotalBet
        {
            get
            {
                return totalBet;
            }
            set
            {
                this.totalBet = value;
            }
        }
        double totalWon;
        public double TotalWon
        {
            get
            {
                return totalWon;
            }
            set
            {
                this.totalWon = value;
            }
        }

        private LinkedList<BetDetails> bets;
        public LinkedList<BetDetails> Bets
        {
            get
            {
                return bets;
            }
            set
            {
                this.bets = value;
            }
        }

        private LinkedList<string> chatHistory;
        public LinkedList<string> ChatHistory
        {
            get
            {
                return chatHistory;
            }
            set
            {
                this.chatHistory = value;
            }
        }

        private LinkedList<string> moveHistory;
        public LinkedList<string> MoveHistory
        {
            get
            {
                return moveHistory;
            }
            set
            {
                this.moveHistory = value;
            }
        }

        int position;

        /// <summary>
        /// Restores the constructor's starting values except for name and displayName, which keep
        /// their current text. Each list is replaced with a new empty one, so code still holding an
        /// old list keeps its old contents.
        /// </summary>
        public void reset()
        {
            this.cards = new LinkedList<string>();
            // Type, state and position start at -1 both here and in the constructor; keep the two
            // in step if a start value changes.
            this.type = -1;
            this.state = -1;
            this.gender = false;
            // Both reset and the constructor start playChips at 100, while realChips starts at 0.
            this.playChips = 100;
            this.realChips = 0;
            this.tableids = new LinkedList<string>();
            this.totalBet = 0;
            this.totalWon = 0;
            this.bets = new LinkedList<BetDetails>();
            this.chatHistory = new LinkedList<string>();
            this.moveHistory = new LinkedList<string>();
            this.position = -1;
        }

        public int Position
        {
            get
            {
                return position;
            }
            set
            {
                this.position = value;
            }
        }

        /// <summary>
        /// Unlike reset, also sets name and displayName to empty strings, so a fresh Player never
        /// has a null Name when getPlayerInstanceByName compares it.
        /// </summary>
        public Player()
        {
            this.cards = new LinkedList<String>();
            this.name = "";
            this.displayName = "";
            this.type = -1;
            this.state = -1;
            this.gender = false;
            this.playChips = 100;
            this.realChips = 0;
            this.tableids = new LinkedList<string>();
            this.totalBet = 0;
            this.totalWon = 0;
            this.bets = new LinkedList<BetDetails>();
            this.chatHistory = new LinkedList<string>();
            this.moveHistory = new LinkedList<string>();
            this.position = -1;

        }



    }

    /// <summary>
    /// Inherits every field and start value from Player; the constructor body is empty.
    /// </summary>
    internal class MiniFlushPlayer : Player
    {
        public MiniFlushPlayer() : base()
        {


        }


    }
    internal class PokerTable
    {
        /// <summary>
        /// Values are typed object, but getPlayerInstanceByName casts each one to Player, so only
        /// Player instances or subclasses such as MiniFlushPlayer can be stored here without
        /// breaking the lookup.
        /// </summary>
        Dictionary<String, Object> playerDetails;
        /// <summary>
        /// Trims and lower-cases the argument, then walks PlayerDetails and returns the first
        /// Player whose Name equals it exactly, or null if none does. Stored names are not
        /// lower-cased, so a stored Name "Guest1" is never found, even by the argument "Guest1",
        /// which becomes "guest1". A null argument throws on Trim, and a value that is not a Player
        /// throws InvalidCastException.
        /// </summary>
        public Object getPlayerInstanceByName(string name)
        {
            Object playerObj = null;
            name = name.Trim().ToLower();
            foreach (KeyValuePair<String, Object> userPair in PlayerDetails)
            {
                Player p = (Player)userPair.Value;
                if (name.Equals(p.Name))
                {
                    playerObj = p;
                    // The loop stops at the first match, and dictionary enumeration order is not
                    // defined, so when names are duplicated it is not fixed which player is
                    // returned.
                    break;
                }

            }
            return playerObj;
        }

        int clockTime;
        public int ClockTime
        {
            get
            {
                return clockTime;
            }
            set
            {
                this.clockTime = value;
            }
        }
        int animationTime;
        public int AnimationTime
        {
            get
            {
                return animationTime;
            }
            set
            {
                this.animationTime = value;
            }
        }

        int playercount;
        public int Playercount
        {
            get
            {
                return playercount;
            }
            set
            {
                this.playercount = value;
            }
        }

        /// <summary>
        /// The setter accepts null, after which getPlayerInstanceByName throws when it enumerates.
        /// </summary>
        public Dictionary<string, object> PlayerDetails
        {
            get
            {
                return playerDetails;
            }
            set
            {
                this.playerDetails = value;
            }
        }

        /// <summary>
        /// A separate list of strings that this class does not keep in step with PlayerDetails.
        /// </summary>
        LinkedList<string> playersList;
        public LinkedList<string> PlayersList
        {
            get
            {
                return playersList;
            }
            set
            {
                playersList = value;
            }
        }

        double totalBet;
        public double TotalBet
        {
            get
            {
                return totalBet;
            }
            set
            {
                this.totalBet = value;
            }
        }
        double potValue;
        public double PotValue
        {
            get
            {
                return potValue;
            }
            set
            {
                this.potValue = value;
            }
        }
        string activePlayer;
        public string ActivePlayer
        {
            get
            {
                return activePlayer;
            }
            set
            {
                this.activePlayer = value;
            }
        }
        bool gameStarted;
        public bool GameStarted
        {
            get
            {
                return gameStarted;
            }
            set
            {
                this.gameStarted = value;
            }
        }

        bool timerBased;
        public bool TimerBased
        {
            get
            {
                return timerBased;
            }
            set
            {
                this.timerBased = value;
            }
        }

        /// <summary>
        /// There is no setter, so TotalTime is the sum of clockTime and animationTime, for example
        /// 15 + 3 = 18.
        /// </summary>
        int totalTime;
        public int TotalTime
        {
            get
            {
                return clockTime + animationTime;
            }
        }


        /// <summary>
        /// Starts at -1 in the constructor and is changed only through the setter.
        /// </summary>
        int timerTick;
        public int TimerTick
        {
            get
            {
                return timerTick;
            }
            set
            {
                this.timerTick = value;
            }
        }

        /// <summary>
        /// Defaults to the text "NONE" rather than null or empty, so a check for an unset table
        /// must compare against that string.
        /// </summary>
        string tabledId;

        public string TabledId
        {
            get
            {
                return tabledId;
            }
            set
            {
                this.tabledId = value;
            }
        }



        bool gameover;
        public bool Gameover
        {
            get
            {
                return gameover;
            }
            set
            {
                this.gameover = value;
            }
        }

        /// <summary>
        /// Creates empty collections and sets every flag to false, so a new table reports no game
        /// started and no game over.
        /// </summary>
        public PokerTable()
        {
            this.playerDetails = new Dictionary<string, object>();
            this.playersList = new LinkedList<string>();
            this.totalBet = 0;
            this.potValue = 0;
            this.activePlayer = "";
            this.gameStarted = false;
            this.timerBased = false;
            this.totalTime = -1;
            this.timerTick = -1;
            this.playercount = 0;
            this.tabledId = "NONE";
            this.gameover = false;

        }
    }
}
