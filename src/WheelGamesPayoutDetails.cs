/*
 * Static store of roulette payout values shared across the program. Callers pass the inside and
 * outside bet objects to setInsidebets and setOutsidebets, then call handlPayoutDetails, which
 * copies the named doubles into the static fields read through the public getters. Without that
 * order, it reads the empty SFSObjects created when the class loads.
 */
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;

public class WheelGamesPayoutDetails
{
    /// <summary>
    /// One payout per bet kind: carnorBet holds the corner payout and sixBet the line payout.
    /// </summary>
    static double straightBet, splitBet, streetBet, carnorBet, dozenBet, sixBet, evenoddBet,zeroBet, doublezerosplitBet,doublezeroonerowBet;
    /// <summary>
    /// Start as empty objects so handlPayoutDetails never sees null references before the setters
    /// run.
    /// </summary>
    static ISFSObject insidebets = new SFSObject();
    static ISFSObject outsidebets = new SFSObject();
    static bool amwheel = false;
    static int wheeltype = 0;
    /// <summary>
    /// Runs once before first use and sets every payout to zero.
    /// </summary>
    static WheelGamesPayoutDetails()
    {
        straightBet = 0;
        splitBet = 0;
        streetBet = 0;
        carnorBet = 0;
        dozenBet = 0;
        sixBet = 0;
        evenoddBet = 0;
        zeroBet = 0;
        doublezerosplitBet = 0;
        doublezeroonerowBet = 0;
    }
    public static void setStraightBet(double bet)
    {
        straightBet = bet;
    }
    public static double getStraightBet()
    {
        return straightBet;
    }
    public static void setCarnorBet(double bet)
    {
        carnorBet = bet;
    }
    public static double getCarnorBet()
    {
        return carnorBet;
    }
    public static void setSplitBet(double bet)
    {
        splitBet = bet;
    }
    public static double getSplitBet()
    {
        return splitBet;
    }
    public static void setStreetBet(double bet)
    {
        streetBet = bet;
    }
    public static double getStreetBet()
    {
        return streetBet;
    }
    public static void setDozenBet(double bet)
    {
        dozenBet = bet;
    }
    public static double getDozenBet()
    {
        return dozenBet;
    }
    public static void setZeroBet(double bet)
    {
        zeroBet = bet;
    }
    public static double getZeroBet()
    {
        return zeroBet;
    }
    public static void setEvenoddBet(double bet)
    {
        evenoddBet = bet;
    }
    public static double getEvenoddBet()
    {
        return evenoddBet;
    }
    public static void setSixBet(double bet)
    {
        sixBet = bet;
    }
    public static double getSixBet()
    {
        return sixBet;
    }
    public static void setInsidebets(ISFSObject inside)
    {
        insidebets = inside;
    }
    /// <summary>
    /// The getters for the bet objects, amwheel and wheeltype are private, so code outside this
    /// class can only write these values.
    /// </summary>
    static ISFSObject getInsidebets() { return insidebets; }
    public static void setOutsidebets(ISFSObject outside)
    {
        outsidebets = outside;
    }
    static ISFSObject getOutsidebets() { return outsidebets; }
    public static void setAmwheel(bool am)
    {
        amwheel = am;
    }
    static bool getAmwheel() { return amwheel; }
    public static void setWheeltype(int wt)
    {
        wheeltype = wt;
    }
    static int getWheeltype() { return wheeltype; }
    public static void setDoublezerosplitBet(double bet)
    {
        doublezerosplitBet = bet;
    }
    public static double getDoublezerosplitBet()
    {
        return doublezerosplitBet;
    }
    public static void setDoublezeroonerowBet(double bet)
    {
        doublezeroonerowBet = bet;
    }
    public static double getDoublezeroonerowBet()
    {
        return doublezeroonerowBet;
    }

    /// <summary>
    /// Reads seven inside keys and two outside keys. zeroBet is not read here and keeps whatever
    /// setZeroBet last stored, or zero.
    /// </summary>
    public static void handlPayoutDetails()
    {
        setStraightBet(insidebets.GetDouble("STRAIGHTBETSPAY"));
        setSplitBet(insidebets.GetDouble("SPLITBETSPAY"));
        setStreetBet(insidebets.GetDouble("STREETBETSPAY"));
        setCarnorBet(insidebets.GetDouble("CORNERBETSPAY"));
        // The line bet payout is stored in sixBet.
        setSixBet(insidebets.GetDouble("LINEBETSPAY"));
        setDoublezeroonerowBet(insidebets.GetDouble("DOUBLEZEROONEROWPAY"));
        setDoublezerosplitBet(insidebets.GetDouble("DOUBLEZEROSPLITPAY"));
        setDozenBet(outsidebets.GetDouble("DOZEN"));
        setEvenoddBet(outsidebets.GetDouble("EVENODD"));
    }

}
