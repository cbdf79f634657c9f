/*
 * Holds game-wide static settings: tag names, wheel and ball speeds, alert and button strings, the
 * red and black number lists, and audio helpers. initAudio must run before any clip is played. It
 * fills the red and black lists and builds the name-to-clip dictionary from every AudioClip under
 * the Resources folder AudioClips. All the play and stop helpers use the shared audioSource, which
 * has to be assigned before they are called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Constraints
{
    public static Dictionary<string, AudioClip> allClips;
    public static AudioClip[] allAudioClips;
    public static AudioSource audioSource;
    /// <summary>
    /// Fills redNums and blackNums with 18 values each; between them they hold each number from 1
    /// to 36 once, and neither list holds 0.
    /// </summary>
    private static void initRedBlackList()
    {
        redNums.Add(1);
        redNums.Add(3);
        redNums.Add(5);
        redNums.Add(7);
        redNums.Add(9);
        redNums.Add(12);
        redNums.Add(14);
        redNums.Add(16);
        redNums.Add(18);
        redNums.Add(19);
        redNums.Add(21);
        redNums.Add(23);
        redNums.Add(25);
        redNums.Add(27);
        redNums.Add(30);
        redNums.Add(32);
        redNums.Add(34);
        redNums.Add(36);

        blackNums.Add(2);
        blackNums.Add(4);
        blackNums.Add(6);
        blackNums.Add(8);
        blackNums.Add(10);
        blackNums.Add(11);
        blackNums.Add(13);
        blackNums.Add(15);
        blackNums.Add(17);
        blackNums.Add(20);
        blackNums.Add(22);
        blackNums.Add(24);
        blackNums.Add(26);
        blackNums.Add(28);
        blackNums.Add(29);
        blackNums.Add(31);
        blackNums.Add(33);
        blackNums.Add(35);
    }

    public static string PlayerBallTag = "Player";
    public static string Reel3Tag = "Reel3";
    public static string Reel2Tag = "Reel2";
    public static string Reel1Tag = "Reel1";

    public static float TwBallSpeed = 8.0f;
    public static float TwBaseWheelRotation = 8.0f;
    public static float TwWheel_2_RotationSpeed = 18.0f;
    public static float TwWheel_3_RotationSpeed = 20.0f;
    public static float TwSpeedReduce = 2.0f;
    public static float TwFixWheelSpeed = 4.0f;

    public static string HISTORY_TITLE = "HISTORY";
    public static string RULES_TITLE = "RULES";

    //Alert info string
    public static string AlertTitle = "Alert !";
    /// <summary>
    /// Seconds a Normal alert stays visible before AlertManager hides it.
    /// </summary>
    public static float AlertStayTime = 2f;
    public static string Max_Bet_Limit_Reached_ALERT = "Max Bet Limit Reached";
    public static string Insufficient_Balance_To_Place_Bet_ALERT = "Insufficient Balance To Place Bet";
    public static string Accept_Refresh_Amount_ALERT = "Accept Refresh Amount";
    public static string Please_Select_A_Chip_ALERT = "Please select a Chip before placing bets!";
    public static string Not_Enough_Balance_ALERT = "Not Enough Balance!";
    public static string Max_Bet_Reached_Try_Another_Chip = "Will Reach Total Max Bet Limit With This Chip, So Try With Another Chip!";
    public static string PLEASE_WAIT_ALERT = "Please wait!";
    //Roulette string
    public static string SPIN_BtnName = "SPIN";
    public static string SPIN_REBET_BtnName = "SPIN & REBET";

    public static ArrayList redNums = new ArrayList();
    public static ArrayList blackNums = new ArrayList();

    public static string SpinAudioClip = "spin";
    public static string ChipPlacedAudioClip = "click_sound";
    /// <summary>
    /// Seconds after the spin sound starts before StopAudio silences it.
    /// </summary>
    public static float TW_waittoStopSpinAudio=2;
    public static void initAudio()
    {
        initRedBlackList();
        allClips = new Dictionary<string, AudioClip>();

        allAudioClips = Resources.LoadAll<AudioClip>("AudioClips");

        for (int i = 0; i < allAudioClips.Length; i++)
        {
            // Dictionary.Add throws if two loaded clips share a name, so every clip name in the
            // folder must be unique.
            allClips.Add(allAudioClips[i].name, allAudioClips[i]);
        }
    }
    public static void PlayAudioClip(string clipName)
    {
       
        // PlayOneShot layers the clip over whatever is playing without replacing the source's
        // clip; a name not in the dictionary throws KeyNotFoundException.
        audioSource.PlayOneShot(allClips[clipName]);

    }


    /// <summary>
    /// Replaces the source's clip and loops it until StopAudio runs, so only one looped sound can
    /// play at a time.
    /// </summary>
    public static void PlayAudio(string clipName){
        var ac = allClips[clipName];
        Constraints.audioSource.clip = ac;
        Constraints.audioSource.Play();
        Constraints.audioSource.loop = true;
    }
    /// <summary>
    /// Being a coroutine, this has to be started by a MonoBehaviour; after the wait it stops
    /// whatever the shared source is playing and turns looping off.
    /// </summary>
    public static IEnumerator StopAudio(float wait)
    {
        yield return new WaitForSeconds(wait);
        Constraints.audioSource.Stop();
        Constraints.audioSource.loop = false;
    }
}
