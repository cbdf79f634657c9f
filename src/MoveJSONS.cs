/*
 * Serializable data classes for game JSON: per-seat User records, move info, the MoveResponse
 * envelope with a seat lookup, and the lobby's TableDetails entries with a status-to-text helper.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Moves
{
 
}

[System.Serializable]
public class MoveInfo
{
    public int nextMovePos;
    public int nextMoveId;
    public int prevMovePos;
    public int prevMoveType;
    public int timedOutPlayerPos;
}

[System.Serializable]
public class User
{
    public int position;
    public string name;
    public string cards;

    public double playerWorth;

    public string newCardAdded;
    public int timeElapsed;

    public int state; // UserState
    /// <summary>
    /// The values are distinct powers of two, while state holds a plain int;
    /// TableDetails.getStatusName names only 2, 32, 64 and 1024.
    /// </summary>
    public enum UserState { Unknown = 0, Active = 2, Left = 8, SittingOut = 64, TimedOut = 256, JoinedNextGame = 2048, LEFT = 32, WAITING = 1024 }

    public int gender;
    public int cardCount;
    public double tournyChips;
    public int prevState;
    public bool contractDone;
    public int totalScore;
    public int highestRndWon;
    public int numRndWon;
    public int avatarChosen;
	public double mfAnteBet;
	public double mfHighBet;
	public double mfLowBet;
	public double mfAnteBonus;
	public int mfAnteBonusWinON;
	public double mfHighWinAmt;
	public int mfHighWinOn;
	public double mfLowWinAmt;
	public int mfLowWinOn;
	public double mfPlayWinAmt;
	public int mfPlayWinOn;
	public double mfPlayBet;
    public int tpStatus;//종료상태
    /// <summary>
    /// cards is a '|'-separated string; when it is null an array is still returned instead of null.
    /// </summary>
    public string[] getCardsList()
    {
        if (cards != null)
        {
            return cards.Split('|');
        }
        return "".Split('|');
    }
}


[System.Serializable]
public class MoveResponse
{

    public HandDetails handDetails;

    public GameTableDetails tableDetails;

    public ChatInfo chatInfo;

    public MoveInfo moveInfo;

    /// <summary>
    /// Returns the first user whose position matches. It returns null when tableDetails or its user
    /// list is null or empty, or when no seat matches.
    /// </summary>
    public User getUserByPosition(int position)
    {
        User ret = null;
		if (this.tableDetails != null) {
			List<User> usersList = this.tableDetails.users;
			if (usersList != null) {
				if (usersList.Count > 0) {
					User[] users = usersList.ToArray ();
					for (int i = 0; i < users.Length && ret == null; i++) {
						if (users [i].position == position) {
							ret = users [i];
						}
					}
				}
			}
		}
        return ret;
    }
}


[System.Serializable]
public class TableDetails
{
    public int id;
    public float pointsPer;
    public int maxPlayers;
    public int currentPlayersCount;
    /// <summary>
    /// Parsed by MiniFlushLobby.displayPlayersList into '|' records of '`'-separated fields.
    /// </summary>
    public string currentPlayersDetails;
    public bool isPrivate;
    public float minBet;
    public float maxBet;
    public float ante;
	public static string getStatusName(int status)
	{
		string statusText = "";
		switch (status)
		{
			case 2: { statusText = "Active"; break; }
			case 32: { statusText = "Left"; break; }
			case 64: { statusText = "Sitting out"; break; }
			case 1024: { statusText = "Will Join In Next Game"; break; }
			// Codes that are not mapped come back as their number in text, so 256 gives "256".
			default: { statusText = status + ""; break; }
		}
		return statusText;
	}
}
