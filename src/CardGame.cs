using UnityEngine;

/// <summary>
/// Takes the GameButton messages of a card table and drives the CardDeck on the same object.
/// </summary>
public class CardGame : MonoBehaviour
{
    /// <summary>
    /// "Shuffle" rebuilds the deck and shuffles it; "Draw" takes the top card and logs it.
    /// </summary>
    public void OnButton(string message)
    {
        CardDeck deck = GetComponent<CardDeck>();
        if (message == "Shuffle")
        {
            deck.Initialize();
            deck.Reset();
            deck.Shuffle();
        }
        else if (message == "Draw")
        {
            CardStruct card = deck.Pop();
            Debug.Log(card == null ? "Deck is empty" : card.Symbol + " of " + card.Suit);
        }
    }
}
