/*
 * A clickable Sic Bo bet region and the chips drawn on it. Awake finds the game logic on the
 * GameController-tagged object, and Start registers the region with it. A click places a bet, and
 * a right click, or a click while bRemoveBet is set, removes one. A subclass must call
 * CreateBetInfo before betInfo is used. OnBetAdded and OnBetRemoved keep the running total and
 * redraw the chips, either as one chip or as a stack of chip values that adds up to the total.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SicBetRegion : MonoBehaviour
{
    protected SBetInfo betInfo;
    /// <summary>
    /// Returns a copy of the struct, so changes to its fields do not reach this region, but its
    /// chipsPlaced list is the same list.
    /// </summary>
    public SBetInfo BetInfo { get { return betInfo; } }

    protected SicboBetRegionGameLogic gameLogic;
    Vector3 chipPos = Vector3.zero;
    string previousPos = "";

    protected float timeShiftPressed = 0.0f;
    protected bool bRemoveBet = false;
    bool isFirst;

    protected virtual void Awake()
    {
        gameLogic = GameObject.FindWithTag("GameController").GetComponent<SicboBetRegionGameLogic>();
    }

    protected void CreateBetInfo(int _bettype, string _betpos, string _bettypename)
    {
        betInfo = new SBetInfo(_bettype, _betpos, _bettypename);
    }

    private void Start()
    {
        gameLogic.OnBetRegionCreated(this);
    }

    void Update()
    {
        
    }

    public void OnClick()
    {
        if (bRemoveBet)
        {
            gameLogic.RemoveBet(this);
            return;
        }

        gameLogic.PlaceBet(this);
    } 

    public void OnRightClick()
    {
        gameLogic.RemoveBet(this);
    }

    public void SetBetDetail(double minBetLimit, double maxBetLimit)
    {
        betInfo.minRegionLimit = minBetLimit;
        betInfo.maxRegionLimit = maxBetLimit;
    }

    public virtual void SetPayoutDetail(double payout)
    {
        betInfo.payout = payout;
    }

    /// <summary>
    /// Greedy split: walks the chip values from last to first, and i++ makes the same chip be tried
    /// again after a match. Taking chips {1,5,10} and 17 as an example, it yields 10,5,1,1. An
    /// amount left over that is smaller than the smallest chip is dropped when i passes 0.
    /// </summary>
    List<double> FindChips(double betamt)
    {
        double[] arrOfChips = gameLogic.GetChips().Select(x => x.ChipValue).ToArray();
        List<double> chipsFoundList = new List<double>();
        for (int i = arrOfChips.Length - 1; i >= 0; i--)
        {
            if (betamt >= arrOfChips[i])
            {
                chipsFoundList.Add(arrOfChips[i]); 
                betamt -= arrOfChips[i];
                if (betamt == 0) {
                    break;
                }
                i++;
            }
        }
        
        return chipsFoundList;
    }
    public struct SBetInfo
    {
        public int betType;
        public string betPos;
        public string betName;
        public double minRegionLimit;
        public double maxRegionLimit;
        public double payout;
        public double totalBetPlaced;
        public List<Transform> chipsPlaced;

        public SBetInfo(int _bettype, string _betpos, string _betname)
        {
            betType = _bettype;
            betPos = _betpos;
            betName = _betname;
            minRegionLimit = 0;
            maxRegionLimit = 0;
            payout = 0;
            totalBetPlaced = 0;
            chipsPlaced = new List<Transform>();
        }

        /// <summary>
        /// True when the total reaches the maximum. maxRegionLimit stays 0 until SetBetDetail runs,
        /// so before then this is true even with no bet.
        /// </summary>
        public bool IsBetRegionMaxLimitReached
        {
            get { return totalBetPlaced >= maxRegionLimit; }
        }
    }

    public void OnBetAdded(double betamt)
    {
        betInfo.totalBetPlaced += betamt;
        UpdateChips(betInfo.totalBetPlaced);
    }

    public void OnBetRemoved(double betamt)
    {
        betInfo.totalBetPlaced -= betamt;
        UpdateChips(betInfo.totalBetPlaced);
    }

    void UpdateChips(double betamt)
    {
        // betPos is set once at creation, so only the first update for a region resets chipPos.
        // Every later update sets the game logic's shared MultipleChipsOnBetRegion flag.
        if (betInfo.betPos != previousPos)
        {
            previousPos = betInfo.betPos;
            chipPos = transform.position;
        } else
        {
            gameLogic.MultipleChipsOnBetRegion = true;
        }

        // A total of zero or below clears every chip before the prefab check.
        if (betamt <= 0)
        {
            RemoveChips();
            return;
        }

        if (!gameLogic.pfChipPlaced)
            return;

        if (!gameLogic.MultipleChipsOnBetRegion)
        {
            // In single-chip mode one chip shows the whole total, and it is drawn only when the
            // region has none yet.
            if (betInfo.chipsPlaced.Count == 0)
            {
                InstantiateChip(betInfo.totalBetPlaced, gameLogic.pfChipPlaced, false);
            }
        }
        else
        {
            // In stacked mode the chips are rebuilt from scratch. The first chip sits at the
            // region, and each later chip sits 1.2 units above the one before.
            RemoveChips();
            chipPos = transform.position;
            isFirst = true;
            List<double> chips = FindChips(betamt);
            foreach (var chip in chips) { 
                
                bool isMultiple = (chips.Count > 1 && !isFirst) ? true : false;
                    InstantiateChip(chip, gameLogic.pfChipPlaced, isMultiple);
                isFirst = false;
            }
            
            
            return;
        }
    }

    Transform InstantiateChip(double betamt, Transform pfChip, bool isMultiple)
    {
        Transform chip = Instantiate(pfChip);
        // The sprite name is the amount's ToString(), for example 25 gives "25".
        chip.GetComponent<Image>().sprite = SpriteManager.Instance.GetSpriteOfName(betamt.ToString());
        // worldPositionStays false keeps the prefab's local values. The world position is then
        // overwritten, and chipPos is updated so the next chip stacks on this one.
        chip.SetParent(transform, false);
        chip.localScale = gameLogic.ChipScale;
        chip.position = isMultiple ? new Vector3(chipPos.x, chipPos.y + 1.2f, chipPos.z) : chipPos;
        chipPos = chip.position;
        chip.localEulerAngles = new Vector3(0, 0, 0);
        betInfo.chipsPlaced.Add(chip);
        return chip;
    }

    void RemoveChips()
    {
        foreach (Transform chip in betInfo.chipsPlaced)
        {
            Destroy(chip.gameObject);
        }

        betInfo.chipsPlaced.Clear();
    }
}
