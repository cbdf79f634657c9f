/*
 * Passes slot spin results on to display code. Awake takes the MSlotGameLogic on the same object
 * and its MSlotAnimation. ShowResult hands the spin data straight to that animation. ShowResultTwo
 * pulls a card name out of a quoted result string and passes it, with the win, to StartShowCard.
 * The blink helpers switch an object's layer every half second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Sfs2X.Entities.Data;
/// <summary>
/// Read the result of Spin and display it in the terminal
/// </summary>

public class MSlotsResults : MonoBehaviour
{
    public GameObject[] m_gPlaneResult;

    private MSlotGameLogic gameLogic;
    private MSlotAnimation m_oSlotAnimation;

    public Text WinLine;

    void Awake()
    {
        gameLogic = GetComponent<MSlotGameLogic>();
        // The animation reference is read once here, so MSlotGameLogic must have m_SlotAnimation
        // set by this point.
        m_oSlotAnimation = gameLogic.m_SlotAnimation;
    }

    // Use this for initialization
    void Start()
    {
    }

   public void ShowResult(string[] slotslist, double scatterwinamt, double winamt, string scatterstring, SFSArray wononlist, double dBalance, bool iswildthere)
    {
        m_oSlotAnimation.Play(slotslist, scatterwinamt, winamt, scatterstring, wononlist, dBalance, iswildthere);
    }

    public void ShowResultTwo(string result, double win)
    {
        //result = "Card: 'Card_5_#5' 'Card_5_#6' 'Card_5_#5' 'Card_5_#6' "
        Debug.Log("result state 2:" + result);
        // Splitting "Card: 'Card_5_#5' 'Card_5_#6'" on apostrophes gives "Card: ", "Card_5_#5", "
        // ", and so on, so index 1 holds the first quoted name.
        string[] strList = result.Split('\'');
        Debug.Log("card is: " + strList[1]);
        string card = strList[1];

        gameLogic.StartShowCard(card, win);
    }

    IEnumerator BlinkResultPlane()
    {
        yield return new WaitForSeconds(2.4f);
        string[] x = { "1", "5", "9", "11", "15" };
        for (int i = 0; i < x.Length; i++)
        {
            // Looks up objects named P1, P5, P9, P11 and P15 by name after a 2.4 second wait.
            GameObject mytext = GameObject.Find("P" + x[i]);
            StrtBlinkOn(mytext);
        }
        
    }

    public void StrtBlinkOn(GameObject go) {
        // Started by its string name so that StopBlinkOn can stop it by that name, which stops
        // every blinkOn running on this behaviour.
        StartCoroutine("blinkOn", go);
    }

    public void StopBlinkOn()
    {
        StopCoroutine("blinkOn");
    }

    IEnumerator blinkOn(GameObject m_t) {
        float timer = 0.0f;
        timer += Time.deltaTime;
        // timer is set above zero once and never changed again, so the loop runs until the
        // coroutine is stopped.
        while (timer > 0.0f)
        {
            m_t.layer = 0;
            yield return new WaitForSeconds(0.5f);
            m_t.layer = 9;
            yield return new WaitForSeconds(0.5f);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
