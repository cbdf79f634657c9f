using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;

/// <summary>
/// The bets on one special American table (and its chip buttons): the list sent to the server as "MDOS", the chip shown
/// on each bet spot, their total, and the stake on each number for the per-number cap (a bet adds
/// an equal share of its amount to every number it covers). A table has the numbers 1..numbers
/// (36, or 18 on the small tables), zero, and double zero as numbers + 1; red follows the wheel:
/// odd from 1 to 10 and 19 to 28, even between.
/// </summary>
public class SpAmBets
{
	private const string betType = "bettype";
	private const string betPosition = "betpos";
	private const string betAmount = "betamount";
	private const string maxbetlimit = "maxbetlimit";

	public readonly SFSArray allBets = new SFSArray();
	private readonly List<Transform> chipsPlaced = new List<Transform>();
	private readonly double[] stakes;
	private readonly int numbers;
	private const double STRAIGHTMAX = 5000;
	public double totalBet;

	public SpAmBets(int numbers)
	{
		this.numbers = numbers;
		stakes = new double[numbers + 2];
	}

	/// <summary>
	/// Shows a chip button as selected: the previous one (lastBetChip, 0 for none) is made normal
	/// size and clickable again, the new one is enlarged and disabled. chip is the 1-based index
	/// into betChips.
	/// </summary>
	public static void SelectChip(Button[] betChips, ref int lastBetChip, int chip)
	{
		if (lastBetChip != 0)
		{
			betChips[lastBetChip - 1].interactable = true;
			betChips[lastBetChip - 1].transform.localScale = new Vector3(1f, 1f, 1f);
		}
		lastBetChip = chip;
		betChips[lastBetChip - 1].transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		betChips[lastBetChip - 1].interactable = false;
	}

	public int Count
	{
		get { return allBets.Size(); }
	}

	/// <summary>
	/// The numbers a bet covers, by the types the bet spots send: 0 the outside bets (1 red, 2
	/// black, 3 even, 4 odd, 5 low half, 6 high half), 1 a straight number, 7 a dozen (a third of
	/// the numbers in a row), 8 a column (every third number). Null for any other type or position.
	/// </summary>
	public int[] getnos(int bettype, int betpos)
	{
		List<int> covered = new List<int>();
		if (bettype == 1)
		{
			covered.Add(betpos);
		}
		for (int n = 1; n <= numbers; n++)
		{
			bool even = n % 2 == 0;
			bool red = (n <= 10 || (n >= 19 && n <= 28)) ? !even : even;
			bool low = n <= numbers / 2;
			bool[] outside = { red, !red, even, !even, low, !low };
			if ((bettype == 0 && betpos >= 1 && betpos <= 6 && outside[betpos - 1])
				|| (bettype == 7 && (n - 1) / (numbers / 3) == betpos - 1)
				|| (bettype == 8 && betpos >= 1 && betpos <= 3 && (n - betpos) % 3 == 0))
			{
				covered.Add(n);
			}
		}
		return covered.Count > 0 ? covered.ToArray() : null;
	}

	private int IndexOf(int bettype, string betpos)
	{
		for (int i = 0; i < allBets.Size(); i++)
		{
			ISFSObject bet = allBets.GetSFSObject(i);
			if (bet.GetInt(betType) == bettype && bet.GetUtfString(betPosition) == betpos)
			{
				return i;
			}
		}
		return -1;
	}

	private double getBetAmtOnPos(int bettype, string betpos)
	{
		int i = IndexOf(bettype, betpos);
		return i < 0 ? 0 : allBets.GetSFSObject(i).GetDouble(betAmount);
	}

	/// <summary>
	/// Why a chip of amt may not go on the spot, or null if it may: the per-number cap first, then
	/// the checks of the table, where the last one that fails gives the message. Example: with a cap
	/// of 5000, 100 on red adds 5.56 to each red number, so a red number holding 4995 refuses it.
	/// </summary>
	public string Refusal(int bettype, string betpos, double amt, int minBet, int maxBet, double balance, double maxTotalBetLimit)
	{
		int[] betson = getnos(bettype, int.Parse(betpos));
		for (int i = 0; i < betson.Length; i++)
		{
			if (Utils.getCustomRoundedNumber(stakes[betson[i]], 2) + Utils.getCustomRoundedNumber(amt / betson.Length, 2) - STRAIGHTMAX > 0)
			{
				return "Max straight bet is " + STRAIGHTMAX;
			}
		}
		double onPos = getBetAmtOnPos(bettype, betpos);
		string refusal = null;
		if (totalBet >= maxTotalBetLimit)
		{
			refusal = "Max Bet Limit Reached!";
		}
		if (balance <= 0 || amt > balance)
		{
			refusal = "Insufficient Balance To Place Bet";
		}
		if (onPos + amt < minBet)
		{
			refusal = "Minimum Bet Amount is :" + minBet;
		}
		if (onPos >= maxBet)
		{
			refusal = "Maximum Bet Amount is :" + maxBet;
		}
		if (refusal == null && onPos + amt > maxBet)
		{
			refusal = "Will Reach Max Bet Limit With This Chip, So Try With Another Chip!";
		}
		if (refusal == null && totalBet + amt > maxTotalBetLimit)
		{
			refusal = "Will Reach Max Total Bet Limit With This Chip, So Please Choose Another Chip";
		}
		return refusal;
	}

	/// <summary>
	/// Puts the chip on the spot: added to the bet already there, or a new bet with a chip made
	/// from chipPrefab (its text shows the amount) at the spot's collider.
	/// </summary>
	public void Add(int bettype, string betpos, double amt, int maxBet, Transform chipPrefab, Collider spot)
	{
		int[] betson = getnos(bettype, int.Parse(betpos));
		for (int i = 0; i < betson.Length; i++)
		{
			stakes[betson[i]] += amt / betson.Length;
		}
		totalBet += amt;
		int index = IndexOf(bettype, betpos);
		if (index >= 0)
		{
			ISFSObject bet = allBets.GetSFSObject(index);
			bet.PutDouble(betAmount, bet.GetDouble(betAmount) + amt);
			chipsPlaced[index].GetComponentInChildren<Text>().text = bet.GetDouble(betAmount).ToString();
			return;
		}
		Transform chip = (Transform)UnityEngine.Object.Instantiate(chipPrefab);
		chip.SetParent(GameObject.Find("BetRegion").transform);
		chip.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		chip.position = spot.bounds.center;
		chip.GetComponentInChildren<Text>().text = amt.ToString();
		chipsPlaced.Add(chip);
		SFSObject oneBet = new SFSObject();
		oneBet.PutInt(betType, bettype);
		oneBet.PutUtfString(betPosition, betpos);
		oneBet.PutDouble(betAmount, amt);
		oneBet.PutInt(maxbetlimit, maxBet);
		allBets.AddSFSObject(oneBet);
	}

	/// <summary>
	/// Takes the bet of this type and position off the table and returns its amount (0 if there is
	/// none). A number's stake is lowered only while its rounded stake still covers the rounded
	/// share, so it never goes below zero.
	/// </summary>
	public double RemoveBet(int bettype, string betpos)
	{
		int index = IndexOf(bettype, betpos);
		if (index < 0)
		{
			return 0;
		}
		double amt = allBets.GetSFSObject(index).GetDouble(betAmount);
		int[] betson = getnos(bettype, int.Parse(betpos));
		for (int i = 0; i < betson.Length; i++)
		{
			if (Math.Round(stakes[betson[i]]) >= Math.Round(amt / betson.Length))
			{
				stakes[betson[i]] -= amt / betson.Length;
			}
		}
		totalBet -= amt;
		UnityEngine.Object.Destroy(chipsPlaced[index].gameObject);
		chipsPlaced.RemoveAt(index);
		allBets.RemoveElementAt(index);
		return amt;
	}

	/// <summary>
	/// Hides or shows the chips of the bets, which stay on the table.
	/// </summary>
	public void ShowChips(bool show)
	{
		foreach (Transform chip in chipsPlaced)
		{
			chip.gameObject.SetActive(show);
		}
	}

	public void Clear()
	{
		while (allBets.Size() != 0)
		{
			allBets.RemoveElementAt(allBets.Size() - 1);
		}
		foreach (Transform chip in chipsPlaced)
		{
			UnityEngine.Object.Destroy(chip.gameObject);
		}
		chipsPlaced.Clear();
		Array.Clear(stakes, 0, stakes.Length);
		totalBet = 0;
	}
}
