using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// deckItems is the fixed template and liveCards the drawable pile. Initialize fills deckItems and
/// must run before Reset.
/// </summary>
public class CardDeck : MonoBehaviour
{
    protected DeckItem[] deckItems;

    // UI Card Database link
    public virtual void Initialize()
    {
    }

    /// <summary>
    /// Reset live card list by rebuilding the cards
    /// </summary>
    public void Reset()
    {
        // Rebuilds the pile from the full template, discarding earlier draws.
        liveCards.Clear();
        foreach (DeckItem item in deckItems)
        {
            liveCards.Add(item.Card);
        }
    }

    /// <summary>
    /// Shuffle all live cards
    /// </summary>
    public void Shuffle()
    {
        for (int cardCount = 0; cardCount < liveCards.Count; cardCount++)
        {
            // Integer Random.Range excludes its upper bound, so randomPos is always a valid index.
            int randomPos = Random.Range(cardCount, liveCards.Count);
            if (randomPos != cardCount)
            {
                // swap cards
                CardStruct cs = liveCards[cardCount];

                liveCards[cardCount] = liveCards[randomPos];
                liveCards[randomPos] = cs;
            }
        }
    }

    /// <summary>
    /// Take the top card from live cards
    /// </summary>
    /// <returns> The top card of the live cards, or null if there is none</returns>
    public CardStruct Pop()
    {
        // The top card is the list's last element. Once the pile is empty, Pop returns null.
        int topCardIndex = liveCards.Count - 1;
        if (topCardIndex >= 0)
        {
            CardStruct card = liveCards[topCardIndex];
            liveCards.RemoveAt(topCardIndex);
            return card;
        }

        return null;
    }

    /// <summary>
    /// Check if the live cards are empty
    /// </summary>
    /// <returns>boolean value as per the condition</returns>
    public bool IsEmpty()
    {
        return liveCards.Count == 0;
    }

    [System.Serializable]
    public class DeckItem
    {
        public CardStruct Card;
    }

    private List<CardStruct> liveCards = new List<CardStruct>();
   
}
