/*
 * Shows a round's winning number. It colours the result label by looking the number up in two
 * fixed lists, drops a marker prefab onto that number's spot, and plays the audio clip named after
 * the spot. Start must run first, since it fills the spots from numParent's children and loads the
 * clips. Markers pile up in allResults until ClearBet destroys them and empties the label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CRShowResults : MonoBehaviour {
    public Transform resultsAnim;
    public Transform numParent;
    public Transform[] allNumbers;
    public AudioClip[] allAudioClips;
    public CRAllBets[] allBetsInfo;
    public Text resultsLabel;

    /// <summary>
    /// Last result as a one-line rich-text string with a trailing newline, coloured like the label.
    /// </summary>
    public string previewsResult = "";

    /*Red and Black numbers*/
    ArrayList redNums = new ArrayList();
    ArrayList blackNums = new ArrayList();
    LinkedList<string> rs = new LinkedList<string>();
    /*Red and Black numbers*/

    List<Transform> allResults;
    Dictionary<string, AudioClip> allClips;

    public bool isAnim;
    /// <summary>
    /// Numbers in neither list, such as 0, fall through to the green branch of ShowNumber.
    /// </summary>
    private void initRedBlackList () {
        redNums.Add( 1 );
        redNums.Add( 3 );
        redNums.Add( 5 );
        redNums.Add( 7 );
        redNums.Add( 9 );
        redNums.Add( 12 );
        redNums.Add( 14 );
        redNums.Add( 16 );
        redNums.Add( 18 );
        redNums.Add( 19 );
        redNums.Add( 21 );
        redNums.Add( 23 );
        redNums.Add( 25 );
        redNums.Add( 27 );
        redNums.Add( 30 );
        redNums.Add( 32 );
        redNums.Add( 34 );
        redNums.Add( 36 );

        blackNums.Add( 2 );
        blackNums.Add( 4 );
        blackNums.Add( 6 );
        blackNums.Add( 8 );
        blackNums.Add( 10 );
        blackNums.Add( 11 );
        blackNums.Add( 13 );
        blackNums.Add( 15 );
        blackNums.Add( 17 );
        blackNums.Add( 20 );
        blackNums.Add( 22 );
        blackNums.Add( 24 );
        blackNums.Add( 26 );
        blackNums.Add( 28 );
        blackNums.Add( 29 );
        blackNums.Add( 31 );
        blackNums.Add( 33 );
        blackNums.Add( 35 );
    }
    void Start () {
        initRedBlackList();
        // Spots are indexed by child order, so child i of numParent must be the spot for number i,
        // because ShowNumber reads allNumbers[num] directly.
        allNumbers = new Transform[ numParent.childCount ];
        allBetsInfo = new CRAllBets[ numParent.childCount ];
        for (int i = 0; i < allNumbers.Length; i++) {
            allNumbers[ i ] = numParent.GetChild( i );
            allBetsInfo[ i ] = numParent.GetChild( i ).GetComponent<CRAllBets>();
        }

        allResults = new List<Transform>();

        allClips = new Dictionary<string, AudioClip>();
        // Every clip under a Resources folder named AudioClips is keyed by its name, and two clips
        // with the same name make Dictionary.Add throw.
        allAudioClips = Resources.LoadAll<AudioClip>( "AudioClips" );
        for (int i = 0; i < allAudioClips.Length; i++) {
            allClips.Add( allAudioClips[ i ].name, allAudioClips[ i ] );
        }

    }

    public void ShowNumber ( int num, string spaces, int wheelNumber ) {
        if (redNums.Contains( num )) {
            resultsLabel.text += "<color=#ff0000ff>" + num + "</color>";
            previewsResult = "<color=#ff0000ff>" + num + "</color>\n";
        } else if (blackNums.Contains( num )) {
            resultsLabel.text =  num + "";
            previewsResult = "     " + num + "\n";
        } else {
            resultsLabel.text = "<color=#11F02EFF>" + num + "</color>";
            previewsResult = "<color=#11F02EFF>   " + num + "</color>\n";
        }
        
        // The marker is parented under the object named BetRegion, reset to unit scale and zero
        // rotation, then moved onto the number's spot in world space.
        Transform winningOne = ( Transform )Instantiate( resultsAnim );
        winningOne.parent = GameObject.Find( "BetRegion" ).transform;
        winningOne.transform.localScale = new Vector3( 1f, 1f, 1f );
        winningOne.transform.localEulerAngles = new Vector3( 0, 0, 0 );

        winningOne.GetComponentInChildren<Transform>().localScale = new Vector3( 1f,1f,1f );
        winningOne.GetComponentInChildren<Transform>().localEulerAngles = new Vector3( 0, 0, 0 );
        winningOne.transform.position = allNumbers[ num ].position;
        allResults.Add( winningOne );

        // The clip is found by the spot's object name, so each number spot needs a clip of exactly
        // that name or the dictionary lookup throws.
        GetComponent<AudioSource>().clip = allClips[ allNumbers[ num ].name ];
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().loop = false;
        isAnim = true;
    }

    /// <summary>
    /// Destroys every marker from earlier ShowNumber calls, so repeated results stay on the table
    /// until this runs.
    /// </summary>
    public void ClearBet () {
        for (int i = 0; i < allResults.Count; i++) {
            Destroy( allResults[ i ].gameObject );
        }
        allResults.Clear();
        resultsLabel.text = "";
        isAnim = false;

    }
}
