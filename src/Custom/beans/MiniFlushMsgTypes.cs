namespace MiniFlushCode
{
    /// <summary>
    /// The msgType of a table move (E307) as the server sends it; the values are the protocol's
    /// codes in MFMsg and MFMsgTypes.
    /// </summary>
    public enum MsgTypes
    {
        GAMEOVER = 0,
        ANTE_RESPONSE = 2,
        PLAY = 4,
        PLAY_FOLD = 8,
        RELAX = 16,
        LEFT_TABLE = 32,
        TJ_ALLOWED = 36,
        JOIN_TABLE = 64,
        DO_KICK = 105,
        REJOIN_TABLE = 1024,
        GAME_CANNOT_START = 2046,
        INITIAL_CARD = 2048,
        GAMEOVER_RESPONSE = 2049,
        TIMED_OUT = 4096
    }
}

namespace Custom.beans
{
    /// <summary>
    /// The message type a request carries in its md string; each request is named R and its code
    /// (R64, R2, R4, R1024, R32). Play, fold and low-and-fold all go out as R4.
    /// </summary>
    public enum MsgTypes
    {
        DEAL = 2,
        FOLD = 3,
        PLAY = 4,
        LF = 5,
        LEFT_TABLE = 32,
        JOIN_TABLE = 64,
        REJOIN_TABLE = 1024
    }

    /// <summary>
    /// Codes a move names in its msgType or prevMoveType.
    /// </summary>
    public enum MsgDetail
    {
        DEAL = 2,
        REJOIN_TABLE = 1024
    }
}
