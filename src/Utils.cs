using System;

/// <summary>
/// Number helpers shared by the game logics.
/// </summary>
public class Utils
{
    /// <summary>
    /// Rounds a chip amount to the given number of decimal places, halves away from zero as money
    /// is rounded. Example: 0.125 with 2 digits gives 0.13.
    /// </summary>
    public static double getCustomRoundedNumber(double value, int digits)
    {
        return Math.Round(value, digits, MidpointRounding.AwayFromZero);
    }
}
