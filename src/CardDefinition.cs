using UnityEngine;

/// <summary>
/// holds card information's
/// </summary>
public class CardDefinition : MonoBehaviour
{
    /// <summary>
    /// Lets a scene object carry its card data.
    /// </summary>
    public CardStruct Data;
}

/// <summary>
/// Defines card information for instantiating in UI
/// Doing this because struct CaradDefintion is not showing in inspector!!
/// </summary>
[System.Serializable]
public class CardStruct
{
    public string Symbol;
    public string Suit;
    /// <summary>
    /// In DeckStandard, this runs from ace 1 up to king 13.
    /// </summary>
    public int Weight;

    public CardStruct(string symbol, string suit, int weight)
    {
        Symbol = symbol;
        Suit = suit;
        Weight = weight;
    }
}
