/*
 * Fetches a JSON list of game names and rule-video URLs, takes the entry matching a scene name,
 * and plays that video on a RawImage over a backdrop. Start preloads the URL for the active scene
 * without showing anything, and playMenuRule fetches again for a given name and starts playback.
 * While the screen is shown, Update toggles pause on click or Space and closes it on Escape.
 * Opening and closing also set a flag on the SpAmGameLogicTimer when one is assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Networking;

public class GlobalRulePlayer : MonoBehaviour
{
	public VideoPlayer videoPlayer;
	public RawImage videoRenderScreen;
	public Image backdrop;
	[SerializeField] SpAmGameLogicTimer spmLogic;

	// Start is called once before the first execution of Update after the MonoBehaviour is created
	public static GlobalRulePlayer instance;
	void Start()
	{
		// Whichever GlobalRulePlayer runs Start last becomes the static instance.
		instance = this;
		StartCoroutine(getJsonFromTheWeb());
	}

	public void playMenuRule(string sceneName)
	{
		StartCoroutine(getJsonFromTheWebAndPlayVideo(sceneName));
	}
	IEnumerator getJsonFromTheWebAndPlayVideo(string sceneName)
	{
		string MyUrl = "http://rules.example/ruleVideoConfigUrl.json";
		using (UnityWebRequest www = UnityWebRequest.Get(MyUrl))
		{

			yield return www.SendWebRequest();

			if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
			{
				Debug.Log(www.error);
			}
			else
			{
				Root videoURLJson = JsonConvert.DeserializeObject<Root>(www.downloadHandler.text);

				Debug.Log(videoURLJson.games.Count);
				foreach (var k in videoURLJson.games)
				{
					Debug.LogError(sceneName + " " + k.gameName);

					// If no entry matches, videoURL keeps its earlier value, which is null before
					// any match, and the video is still started.
					if (sceneName == k.gameName)
					{
						videoURL = k.videoUrl;
						Debug.Log(k.videoUrl);
						break;
					}
				}
				// Prepare runs first so the URL is set and the screen reset before startRuleVideo
				// shows it.
				prepareVideoPlayer();
				startRuleVideo();
			}
		}
	}
	IEnumerator getJsonFromTheWeb()
	{
		string MyUrl = "http://rules.example/ruleVideoConfigUrl.json";
		using (UnityWebRequest www = UnityWebRequest.Get(MyUrl))
		{
			
			yield return www.SendWebRequest();

			if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
			{
				Debug.Log(www.error);
			}
			else
			{
				Root videoURLJson = JsonConvert.DeserializeObject<Root>(www.downloadHandler.text);

				String sceneName = SceneManager.GetActiveScene().name;
				Debug.Log(videoURLJson.games.Count);
				foreach (var k in videoURLJson.games)
				{
					Debug.Log(sceneName +" " + k.gameName);

					if (sceneName == k.gameName)
					{
						videoURL = k.videoUrl;
						Debug.Log(k.videoUrl);
						break;
					}
				}
				prepareVideoPlayer();
			}
		}
	}

	public void prepareVideoPlayer()
	{
		videoPlayer.url = videoURL;
		videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
		videoPlayer.EnableAudioTrack(0, true);
		// Hiding the screen keeps Update's input handling idle until startRuleVideo shows it
		// again.
		videoRenderScreen.gameObject.SetActive(false);
		backdrop.gameObject.SetActive(false);
	}

	public void startRuleVideo()
	{
		// Stop first so the clip plays from the beginning instead of resuming where it was paused.
		videoPlayer.Stop();
		videoRenderScreen.gameObject.SetActive(true);
		backdrop.gameObject.SetActive(true);
		videoPlayer.Prepare();
		videoPlayer.Play();
		isVideoPlaying = true;

		if(spmLogic != null)
        {
			spmLogic.isWindowopend = true;
		}
		 
	}
	public void stopRuleVideo()
	{
		// This pauses rather than stops, and a later startRuleVideo calls Stop, so the clip
		// replays from the start.
		videoPlayer.Pause();
		videoRenderScreen.gameObject.SetActive(false);
		backdrop.gameObject.SetActive(false);
		Debug.Log(videoRenderScreen.gameObject.activeSelf);
		isVideoPlaying = false;
		if (spmLogic != null)
		{
			spmLogic.isWindowopend = false;
		}
	}
	string videoURL;
	bool isVideoPlaying;
	// Update is called once per frame
	void Update()
	{
		// Input is read only while the video screen is active, so the keys do nothing once it is
		// closed.
		if (videoRenderScreen.gameObject.activeSelf)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
				stopRuleVideo();

			if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
			{
				if (isVideoPlaying)
				{
					videoPlayer.Pause();
					isVideoPlaying = false;
				}
				else if (!isVideoPlaying)
				{
					videoPlayer.Play();
					isVideoPlaying = true;
				}
			}
		}
	}
}

public class Game
{
	public string gameName { get; set; }
	public string videoUrl { get; set; }
}
/// <summary>
/// Shape of the JSON: an object with a games array of name and URL pairs, which Newtonsoft matches
/// by property name.
/// </summary>
public class Root
{
	public List<Game> games = new List<Game>();
}

//playBonusTextAnim

public class playBonusTextAnim : MonoBehaviour
{
	[SerializeField]
	Animator animnator;
	private void onPlay()
    {
		animnator.Play("bonusTextAnimation");
    }
}
