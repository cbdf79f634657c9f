/*
 * Drives the card reveal animations for a poker game. Cards arrive as one string split on
 * apostrophes, and a coroutine flips them into the logic component's card slots one every 0.3 s.
 * After a fixed wait, the logic component is told to show the result or the held cards. It needs a
 * JokerPokerLogic on the same GameObject, found in Start. The six-argument ShowCards stores its
 * win details in fields first, because a coroutine started by name receives only one argument.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class JokerResult : MonoBehaviour
{

    private JokerPokerLogic gameLogic;

    // Start is called before the first frame update
    void Start()
    {
        gameLogic = GetComponent<JokerPokerLogic>();
    }

    public void ShowCardHold(string cards, string Holdstr)
    {
        StartCoroutine(ShowCardHoldAnimit(cards, Holdstr));
    }

    public void ShowCardsTake(string cards)
    {
        gameLogic.makeZero();
        gameLogic.ShowCardsTakeResult();
        Debug.Log("showcards called: " + cards);
    }

    public void ShowCards(string cards)
    {
        gameLogic.makeZero();
        // A coroutine started by name passes on just the one cards argument.
        StartCoroutine("ShowCardsAnim", cards);
        Debug.Log("showcards called: " + cards);
    }

    private IEnumerator ShowCardsAnimTake(string cards)
    {
        Debug.Log("ShowCardsAnimTake - Cards: " + cards);
        // Example: "a'b'c" splits into three codes, which are flipped into card slots 0, 1 and 2.
        string[] cardList = cards.Split('\'');
        StartCoroutine("FlipCards", cardList);
        yield return new WaitForSeconds(0.1f);
        gameLogic.ShowCardsTakeResult();
    }

    private IEnumerator ShowCardsAnim(string cards)
    {
        Debug.Log("ShowCardsAnim - Cards: " + cards);
        string[] cardList = cards.Split('\'');
        StartCoroutine("FlipCards", cardList);
        // This 2.5 s wait runs alongside the flip coroutine; at 0.3 s per card, any card after the
        // eighth would still be flipping when the result shows.
        yield return new WaitForSeconds(2.5f);
        gameLogic.ShowCardsAnimResult();
    }

    private IEnumerator ShowCardHoldAnimit(string cards, string Holdstr)
    {
        Debug.Log("ShowCardHoldAnimit - Cards: " + cards + ", Holdstr: " + Holdstr);
        string[] cardList = cards.Split('\'');
        StartCoroutine("FlipCards", cardList);
        yield return new WaitForSeconds(2.5f);
        gameLogic.ShowHeld(Holdstr);
    }

    private IEnumerator FlipCards(string[] cards)
    {
        for (int i = 0; i < cards.Length; i++)
        {
            // The delay comes before each flip, so card i turns at (i + 1) × 0.3 s; the first
            // turns at 0.3 s.
            yield return new WaitForSeconds(0.3f);
            FlipCard(i, cards[i]);
        }


    }


    void FlipCard(int index, string str)
    {


        // The index must be within gameLogic.cards, so a string with more codes than card slots
        // throws here.
        CardFlipper flipper = gameLogic.cards[index].GetComponent<CardFlipper>();
        Sprite backsprite = flipper.GetComponent<Image>().sprite;
        // A code missing from dictCards leaves that card face down, but the flip sound still
        // plays.
        if (gameLogic.dictCards.ContainsKey(str))
        {
            flipper.FlipCard(backsprite, gameLogic.dictCards[str], str);

        }

        gameLogic.PlayAudio(gameLogic.cardflip);
    }



    /// <summary>
    /// These hold the win values between ShowCards and the coroutine that reports them; a second
    /// call within 2.5 s overwrites them for both pending reveals.
    /// </summary>
    private double win, bonbet;
    private int bonus, suit, winon;

    public void ShowCards(string cards, double winamt, int _bonus, double bonusbet, int _suit, int winOn)
    {
        Debug.Log("showcards called: " + cards);
        gameLogic.makeZero();
        setShowValues(winamt, _bonus, bonusbet, _suit, winOn);
        StartCoroutine("ShowCardsAnimCards", cards);

    }

    private void setShowValues(double _wina, int _bonus, double _bonusbets, int _suit, int _winOn)
    {
        win = _wina;
        bonus = _bonus;
        bonbet = _bonusbets;
        suit = _suit;
        winon = _winOn;
    }


    private IEnumerator ShowCardsAnimCards(string cards)
    {
        Debug.Log("ShowCardsAnimCards - Cards: " + cards);
        string[] cardList = cards.Split('\'');
        StartCoroutine("FlipCards", cardList);
        yield return new WaitForSeconds(2.5f);
        gameLogic.ShowCardsAnimResult(win, bonus, bonbet, suit, winon);
    }


}
