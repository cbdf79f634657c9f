/*
 * Holds launch data parsed from JSON. JsonUtility matches JSON keys to the public field names, and
 * any key missing from the JSON leaves its field null.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

[Serializable]
public class GameLuncher
{
	public string timeStamp;
	public string hashKey;
	public string apiKey;
	public string sessionKey;
	public string gameUrl;
	public string apiId;
	public string b2b_playerName;
	public string errorDetails;

	public static GameLuncher CreateFromJSON(string jsonString)
	{
		return JsonUtility.FromJson<GameLuncher>(jsonString);
	}
}
