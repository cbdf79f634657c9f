using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Pages through the help slides one at a time. While enabled, exactly one entry of Slides is
/// active, and cSlide holds its index.
/// </summary>
public class MSlotsHelpScript : MonoBehaviour
{

    public GameObject[] Slides;
    // This represents the number of slides, if you only have 3 slides, make this 3, if you have 2 make it 2

    public MSlotsPayout[] payouts;

    public Dictionary<int, int[]> dictPayouts;

    public Button btnLeft;
    public Button btnRight;

    MSlotGameLogic slotLogic;

    int cSlide;

    // Use this for initialization
    void Start()
    {
        slotLogic = GameObject.FindWithTag("GameController").GetComponent<MSlotGameLogic>();
    }

    void OnEnable()
    {
        // Each opening starts on the first slide. OnDisable hides every slide, so none stays
        // active between openings.
        ActiveSlide(0);
    }

    void OnDisable()
    {
        for (int i = 0; i < Slides.Length; i++)
        {
            Slides[i].SetActive(false);
        }
    }

    public void GoLeft()
    {
        // check if we currently at first slide.
        if (cSlide == 0)
            // this means there is nothing to the left and we should do nothing
            return;

        ActiveSlide(cSlide - 1);
    }

    public void GoRight()
    {
        // check if we currently at last slide
        if (cSlide == Slides.Length-1)
            // this means there is nothing to the right of here and we should do nothing,
            // Also make sure you enter the correct amount in the  Slides parameter
            return;

        ActiveSlide(cSlide + 1);
    }

    public void BackHome()
    {
        slotLogic.ShowHelpWindow(false);
    }

    /// <summary>
    /// The old slide is hidden before cSlide changes. slide must be in 0..Slides.Length-1, since
    /// nothing here checks it. The arrows then lock at the ends: Left at index 0, Right at the last
    /// index.
    /// </summary>
    void ActiveSlide(int slide)
    {
        // disable current active slide
        Slides[cSlide].SetActive(false);
        cSlide = slide;
        // enable the requested slide
        Slides[cSlide].SetActive(true);
        //Toggle buttons state based on our current slide
        btnLeft.interactable = cSlide > 0;
        btnRight.interactable = cSlide < Slides.Length-1;
    }

    /// <summary>
    /// Fills the 14 payout panels in order, v0 into payouts[0] through v13 into payouts[13].
    /// payouts needs at least 14 entries.
    /// </summary>
    public void SetPayoutDetails(int[] v0,
        int[] v1,
        int[] v2,
        int[] v3,
        int[] v4,
        int[] v5,
        int[] v6,
        int[] v7,
        int[] v8,
        int[] v9,
        int[] v10,
        int[] v11,
        int[] v12,
        int[] v13)
    {
        Debug.Log( payouts[0]);
        payouts[0].SetPayoutDetails(v0);
        payouts[1].SetPayoutDetails(v1);
        payouts[2].SetPayoutDetails(v2);
        payouts[3].SetPayoutDetails(v3);
        payouts[4].SetPayoutDetails(v4);
        payouts[5].SetPayoutDetails(v5);
        payouts[6].SetPayoutDetails(v6);
        payouts[7].SetPayoutDetails(v7);
        payouts[8].SetPayoutDetails(v8);
        payouts[9].SetPayoutDetails(v9);
        payouts[10].SetPayoutDetails(v10);
        payouts[11].SetPayoutDetails(v11);
        payouts[12].SetPayoutDetails(v12);
        payouts[13].SetPayoutDetails(v13);

    }
}
