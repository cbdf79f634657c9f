namespace GameEnums
{
    public enum DiceTwisterElements
    {
        None,
        Btn_LeaveRoom,
        Btn_Refresh,
        Btn_PlayGame,
        Btn_Rebet,
        Btn_ClearBet,
        Btn_DoubleBet,
        Btn_History,
        Btn_GameRules,
        Lbl_PlayerName,
        Lbl_Balance,
        Lbl_HandId,
        Lbl_BetAmt,
        Lbl_WinAmt,
        Lbl_AlertMsg,
        Lbl_WinMsg,
        Lbl_MinBet,
        Lbl_MaxBet,
        AlertBox,
        WinScreen,
        looseScreen,

    }

    /// <summary>
    /// Values step by three per deck with the split slot one after, e.g. DECK3 = 6 and DECK3SPLIT =
    /// 7; the gaps at 2, 5, 8, 11 and 14 have no name, and DEALER sits at 15 after the last gap.
    /// </summary>
    public enum BJDeckPosition
    {
        NONE = -1,
        DECK1 = 0,
        DECK1SPLIT = 1,
        DECK2 = 3,
        DECK2SPLIT = 4,
        DECK3 = 6,
        DECK3SPLIT = 7,
        DECK4 = 9,
        DECK4SPLIT = 10,
        DECK5 = 12,
        DECK5SPLIT = 13,
        DEALER = 15
    }

    /// <summary>
    /// NONE is 0, so a default-initialised field reads as no action.
    /// </summary>
    public enum BJAction
    {
        NONE = 0,
        DEAL = 1,
        HIT = 2,
        STAND = 3,
        DOUBLEDOWN = 4,
        SPLIT = 5,
        SURRENDER = 6,
        INSURANCE = 7
    }

    /// <summary>
    /// UNKNOWN is last at 5 rather than 0, so a default-initialised value reads as BLACKJACK.
    /// </summary>
    public enum BJResult
    {
        BLACKJACK = 0,
        PUSH = 1,
        WIN = 2,
        LOOSE = 3,
        BURST = 4,
        UNKNOWN = 5
    }

    /// <summary>
    /// Numeric values are fixed explicitly; keep them if they are exchanged as integers.
    /// </summary>
    public enum DeckStatus
    {
        /// <value> In Loop. </value>
        IN_LOOP = 0,
        /// <value> Playing. </value>
        PLAY = 1,
        /// <value> Turned Over. </value>
        TURN_OVER = 2
    }

    public enum SicBoElements
    {
        None,
        Btn_LeaveRoom,
        Btn_Refresh,
        Btn_PlayGame,
        Btn_Rebet,
        Btn_ClearBet,
        Btn_DoubleBet,
        Btn_Undo,
        Btn_Redo,
        Btn_History,
        Btn_GameRules,
        Lbl_PlayerName,
        Lbl_Balance,
        Lbl_HandId,
        Lbl_BetAmt,
        Lbl_WinAmt,
        Lbl_AlertMsg,
        Lbl_WinMsg,
        Lbl_Score,
        AlertBox,
        WinScreen
    }

    /// <summary>Rank of the card, value.</summary>
    public enum Rank : byte
    {
        /// <value> The ace </value>
        ACE = 0x01,
        /// <value> The two </value>
        TWO = 0x02,
        /// <value> The three </value>
        THREE = 0x03,
        /// <value> The four </value>
        FOUR = 0x04,
        /// <value> The five </value>
        FIVE = 0x05,
        /// <value> The six </value>
        SIX = 0x06,
        /// <value> The seven </value>
        SEVEN = 0x07,
        /// <value> The eight </value>
        EIGHT = 0x08,
        /// <value> The nine</value>
        NINE = 0x09,
        /// <value> The ten </value>
        TEN = 0x0A,
        /// <value> The Jack </value>
        JACK = 0x0B,
        /// <value> The queen </value>
        QUEEN = 0x0C,
        /// <value> The king </value>
        KING = 0x0D
    }
    /// <summary> Representing Suite of the the card.</summary>
    public enum Suite : byte
    {
        /// <value> The Spades </value>
        SPADES = 0x01,
        /// <value> The Hearts </value>
        HEART = 0x02,
        /// <value> The Clubs </value>
        CLUB = 0x03,
        /// <value> The Diamond </value>
        DIAMOND = 0x04
    }
}
