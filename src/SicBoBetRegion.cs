/*
 * Bet region whose inspector-chosen type sets the bet number, the bet name, and uses the object
 * name as the bet position.
 */
using UnityEngine;

public class SicBoBetRegion : SicBetRegion
{
    public enum BetType { NONE = -1, ONE_DICE, DOUBLE_DICE, PAIR_COMBINATION, TRIPLE_DICE, ANY_TRIPLE_DICE, SMALL_BIG, SUM }

    public BetType betType = BetType.NONE;

    protected override void Awake()
    {
        base.Awake();
        CreateBetInfo((int)betType, gameObject.name, betType.ToString());
    }
}
