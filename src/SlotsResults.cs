/*
 * Passes spin results to the slot animation held by the game logic. For a second result state, it
 * pulls a card out of a quoted string and hands it to the game logic. It also makes objects blink
 * by alternating their layer.
 */
using Sfs2X.Entities.Data;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SlotsResults : MonoBehaviour
{
    public GameObject[]m_gPlaneResult;
    private SlotGameLogic gameLogic;
    SlotAnimation m_oSlotAnimation;
    public Text WinLine;

    private void Awake ()
    {
        gameLogic = GetComponent<SlotGameLogic>();
        m_oSlotAnimation = gameLogic.m_SlotAnimation;
    }
  
    void Start ()
    {
    }

    public void ShowResult(string[] slotslist, double scatterwinamt, double winamt, string scatterstring, SFSArray wononlist, double dBalance, bool iswildthere)
    {
        m_oSlotAnimation.Play(slotslist, scatterwinamt, winamt, scatterstring,wononlist,dBalance, iswildthere);
      
    }

    public void ShowResultTwo(string result, double win)
    {
        Debug.Log("result state 2:" + result);
        // Takes the text between the first and second single quotes, so "x'Q'y" gives "Q". The
        // string needs at least one quote, or resultArr[1] is out of range.
        string[] resultArr = result.Split('\'');
        Debug.Log(("card is: " + resultArr[1]));
        string card = resultArr[1];
        gameLogic.StartShowCard(card, win);
    }

    IEnumerator BlinkResultPlane()
    {
        yield return new WaitForSeconds(2.4f);

        string[] results = new string[5];
        results[0] = "1";
        results[1] = "5";
        results[2] = "9";
        results[3] = "11";
        results[4] = "15";

        for (int i = 0; i < results.Length; i++)
        {
            GameObject go = GameObject.Find("P" + results[i]);
            StrtBlinkOn(go);
        }
    }

    public void StrtBlinkOn(GameObject go)
    {
        // Started by name so that StopBlinkOn can stop it. Stopping by name ends every blinkOn
        // running on this component.
        StartCoroutine("blinkOn", go);
    }
    public void StopBlinkOn()
    {
        StopCoroutine("blinkOn");
    }
    IEnumerator blinkOn(GameObject m_t)
    {
        float timer = 0f;
        timer += Time.deltaTime;
        while (timer > 0)
        {
            // Layer 0 is Unity's Default layer; the object switches to layer 9 and back every half
            // second.
            m_t.layer = 0;
            yield return new WaitForSeconds(0.5f);
            m_t.layer = 9;
            yield return new WaitForSeconds(0.5f);
        }
    }

    void Update ()
    {

    }
}
