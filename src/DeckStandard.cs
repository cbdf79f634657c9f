/*
 * Builds a standard 52-card deck for CardDeck. Each of the four suits gets thirteen cards, A
 * through K, which are then wrapped in DeckItems and stored in the inherited deckItems array that
 * CardDeck.Reset reads to refill its live list.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeckStandard : CardDeck
{
    public override void Initialize()
    {
        string[] cardTypes = { "Heart", "Spades", "Diamond", "Club" };

        List<CardStruct> cards = new List<CardStruct>();

        for (int cardCount = 0; cardCount < 4; cardCount++)
        {
            string cardSuit = cardTypes[cardCount];

            // Ace is weighted 1, and the face cards continue the count: J 11, Q 12, K 13.
            cards.Add(new CardStruct("A", cardSuit, 1));
            cards.Add(new CardStruct("2", cardSuit, 2));
            cards.Add(new CardStruct("3", cardSuit, 3));
            cards.Add(new CardStruct("4", cardSuit, 4));
            cards.Add(new CardStruct("5", cardSuit, 5));
            cards.Add(new CardStruct("6", cardSuit, 6));
            cards.Add(new CardStruct("7", cardSuit, 7));
            cards.Add(new CardStruct("8", cardSuit, 8));
            cards.Add(new CardStruct("9", cardSuit, 9));
            cards.Add(new CardStruct("10", cardSuit, 10));
            cards.Add(new CardStruct("J", cardSuit, 11));
            cards.Add(new CardStruct("Q", cardSuit, 12));
            cards.Add(new CardStruct("K", cardSuit, 13));
        }

        // 52 is 4 suits times 13 cards, which is exactly cards.Count, so the loop below fills
        // every slot.
        deckItems = new DeckItem[52];

        // assign cards to her item
        for (int itemCount = 0; itemCount < cards.Count; itemCount++)
        {
            DeckItem it = new DeckItem();
            it.Card = cards[itemCount];
            deckItems[itemCount] = it;
        }
    }
}
