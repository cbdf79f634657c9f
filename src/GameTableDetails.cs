/*
 * Serializable data classes for a game table's state and a hand's ids, plus JsonHelper, which lets
 * Unity's JsonUtility read and write arrays at the top level. JsonHelper does this by wrapping the
 * array in an object under an Items field. FromJson expects JSON shaped like {"Items":[...]} and
 * returns that array. The ToJson overloads produce the same shape, and the second one can indent
 * the output.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so JsonUtility can fill these public fields by matching JSON keys to field names.
/// </summary>
[System.Serializable]
public class GameTableDetails
{
    public int dealerPosition;
    public int MiniFlushPlayerPosition;
    public int playersCount;
    public List<User> users;
    public int id;
    public int timebank;
    public bool gameon;

    public int winnerPos;
    public int timerNG;
    public int timePend;
    public int roundsPlayed;

    public int timeElapsed;

    public bool newRoundStart;
    public int msgType;

    public bool fixingDealerOngoing;
    public int fixDealerProcess;

    public string reasonGameOver;
    public double pot;

    public string totalScores;

    public string dealString;
    public string lastMvStr;
    public int ccDone;
    public int gameStartExpTime;
    public int kickoutUserPos;

    public string mfDealerCards;
    public bool mfDealerValid;

    //Settings
    public double ante;
    public double minBet;
    public double maxBet;
    public double resetTO;
    public int mfAnteBet;

}

[System.Serializable]
public class HandDetails
{
    public string handId;
    public string gameHandId;
}

/* This wrapper class is required while using Array with JSON Unity since unity doesnt support array directly with the JsonUtility class */
public static class JsonHelper
{
    public static T[] FromJson<T>(string json)
    {
        // A bare JSON array cannot be parsed by JsonUtility, so the input must be an object whose
        // array sits under the key Items.
        Wrapper<T> wrapper = UnityEngine.JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.Items;
    }

    public static string ToJson<T>(T[] array)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return UnityEngine.JsonUtility.ToJson(wrapper);
    }

    public static string ToJson<T>(T[] array, bool prettyPrint)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return UnityEngine.JsonUtility.ToJson(wrapper, prettyPrint);
    }

    /// <summary>
    /// The Serializable attribute is needed for JsonUtility to serialize the wrapper and its Items
    /// field.
    /// </summary>
    [Serializable]
    private class Wrapper<T>
    {
        public T[] Items;
    }
}
