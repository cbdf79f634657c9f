/*
 * A clickable betting area that forwards clicks to the scene's BetRegionGameLogic and draws a
 * stack of chip objects for its current total. Awake finds the logic on the object tagged
 * GameController, and Start registers the region with it. The logic then calls SetBetDetail,
 * SetPayoutDetail and OnBetAdded/OnBetRemoved. Each change to the total rebuilds the stack: either
 * one chip labelled with the total, or a greedy split into chip denominations, with each chip
 * placed slightly above the last.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BetRegion : MonoBehaviour 
{
    /// <summary>
    /// Per-region state held as a struct. BetInfo returns a copy, but that copy's chipsPlaced is
    /// the same list object the region uses.
    /// </summary>
    public struct SBetInfo
    {
        public int betType;
        public string betPos;
        public string betName;
        public double minRegionLimit;
        public double maxRegionLimit;
        public double totalsMaxRegionLimit;
        public double payout;
        public double totalBetPlaced;

        public List<Transform> chipsPlaced;

        public SBetInfo(int _bettype, string _betpos, string _betname)
        {
            this.betType = _bettype;
            this.betPos = _betpos;
            this.betName = _betname;
            this.minRegionLimit = 0;
            this.maxRegionLimit = 0;
            this.totalsMaxRegionLimit = 0;
            this.payout = 0;
            this.totalBetPlaced = 0;
            this.chipsPlaced = new List<Transform>();
        }

        public bool IsBetRegionMaxLimitReached
        {
            get
            {
                // With the default maxRegionLimit of 0, this is already true before SetBetDetail
                // sets a limit.
                return (this.totalBetPlaced >= this.maxRegionLimit);
            }
        }
    }

    protected SBetInfo betInfo;
    public SBetInfo BetInfo { get { return betInfo; } }

    protected BetRegionGameLogic gameLogic;

    protected float timeShiftPressed;

    protected bool bRemoveBet = false;
    Vector3 chipPos = Vector3.zero;

    protected virtual void Awake()
    {
        this.gameLogic = GameObject.FindWithTag("GameController").GetComponent<BetRegionGameLogic>();
    }
    /// <summary>
    /// Derived regions call this to set up betInfo. Until then chipsPlaced is null.
    /// </summary>
    protected void  CreateBetInfo(int _bettype, string _betpos, string _bettypename)
    {
        this.betInfo = new SBetInfo(_bettype, _betpos, _bettypename);
    }

    // Start is called before the first frame update
    void Start()
    {
        this.gameLogic.OnBetRegionCreated(this);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnClick()
    {
        if (bRemoveBet)
        {
            this.gameLogic.RemoveBet(this);
        }
        else
        {
            this.gameLogic.PlaceBet(this);
        }
    }
    public void OnRightClick()
    {
        this.gameLogic.RemoveBet(this);
    }
    public void callTooltip(int _betType, string _betPos, Vector3 position)
    {
        this.gameLogic.showToolTip(this, _betType, _betPos, position);
    }
    public void SetBetDetail(double minBetLimit, double maxBetLimit)
    {
        this.betInfo.minRegionLimit = minBetLimit;
        this.betInfo.maxRegionLimit = maxBetLimit;
    }

    public virtual void SetPayoutDetail(double payout)
    {
        this.betInfo.payout = payout;
    }

    /// <summary>
    /// Greedy split from the largest denomination down. The ++i cancels the loop's i-- so the same
    /// denomination is tried again while it still fits. Example: 1600 gives 1000, 500, 100. A
    /// remainder below 1, as in 2.5, adds no chip.
    /// </summary>
    private List<double> FindChips(double betamt)
    {
        double[] argChipvalues = { 1, 2, 5, 10, 50, 100, 500, 1000, 3000 };

        List<double> result = new List<double>();
        for (int i = argChipvalues.Length - 1; i >= 0; i--)
        {
            if (betamt >= argChipvalues[i])
            {
                result.Add(argChipvalues[i]);
                betamt -= argChipvalues[i];

                if (betamt == 0)
                    break;

                ++i;
            }
        }
        return result;
    }

    public void OnBetAdded(double betamt)
    {
        this.betInfo.totalBetPlaced += betamt;
        UpdateChips(this.betInfo.totalBetPlaced);
    }
    public void OnBetRemoved(double betamt)
    {
        this.betInfo.totalBetPlaced -= betamt;
        UpdateChips(this.betInfo.totalBetPlaced);
    }

    private void UpdateChips(double betamt)
    {
        // A zero or negative total clears every chip and stops here, even when no chip prefab is
        // set.
        if (betamt <= 0)
        {
            RemoveChips();
            return;
        }

        if (!gameLogic.pfChipPlaced)
            return;

        // Resets the stacking start point. InstantiateChip raises it by 0.01 for each chip it
        // adds.
        chipPos = this.transform.position;

        if (!this.gameLogic.MultipleChipsOnBetRegion)
        {
            // Single-chip mode keeps one chip, using the sprite named "0", and shows the total as
            // its text.
            if (this.betInfo.chipsPlaced.Count == 0)
            {
                InstantiateChip(0, gameLogic.pfChipPlaced);
            }
            Text chipText = this.betInfo.chipsPlaced[0].GetComponentInChildren<Text>();
            chipText.enabled = true;
            chipText.text = this.betInfo.totalBetPlaced.ToString();
            return;
        }

        if (this.betInfo.chipsPlaced.Count == 0)
        {
            List<double> chiplist = FindChips((double)betamt);
            foreach (double chip in chiplist)
            {
                InstantiateChip(chip, gameLogic.pfChipPlaced);
            }
        }
        else
        {
            // Multi-chip mode rebuilds the whole stack instead of adjusting it.
            RemoveChips();
            List<double> chiplist = FindChips(betamt);
            foreach (double chip in chiplist)
            {
                InstantiateChip(chip, gameLogic.pfChipPlaced);
            }
        }
    }

    private Transform InstantiateChip(double betamt, Transform pfChip)
    {
        Transform chip = Instantiate(pfChip);
        // Uses the sprite whose name equals the chip value's ToString, for example "500" for 500.
        // First throws if no sprite matches.
        chip.GetComponent<UnityEngine.UI.Image>().sprite = this.gameLogic.SpriteChips.First(x => x.name.Equals(betamt.ToString()));
        // Passing false keeps the prefab's local values, so scale, position and rotation are then
        // set explicitly.
        chip.SetParent(this.transform, false);
        chip.localScale = gameLogic.ChipScale;
        chip.position = chipPos;
        chipPos.Set(chipPos.x, chipPos.y + 0.01f, chipPos.z);
        chip.localEulerAngles = new Vector3(0f, 0f, 0f);
        this.betInfo.chipsPlaced.Add(chip);
        return chip;
    }

    private void RemoveChips()
    {
        foreach (Transform t in this.betInfo.chipsPlaced)
        {
            Destroy(t.gameObject);
        }

        this.betInfo.chipsPlaced.Clear();
    }
}
