/*
 * Deals card prefabs in pairs, one to the upper row and one to the lower, sliding each into place
 * with CardTweenScript. Each RoundXFuntion method starts a coroutine that deals one card per delay
 * until a cumulative count is reached (4, 12, 24, 40 or 50). totalCards and positionIndex persist
 * between rounds, so each round continues where the last one stopped. Start must run first because
 * it builds the two target positions from the card size and the upper row's anchored position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardDistributionScript : MonoBehaviour {

    public GameObject cardPrefab;
    public Transform upperTransform;
    public Transform lowerTransform;

    /// <summary>
    /// Target local positions keyed 1 and 2; both dictionaries receive the same values.
    /// </summary>
    private Dictionary<int, Vector3> outBetCardPosition = new Dictionary<int, Vector3>();
    private Dictionary<int, Vector3> inBetCardPosition = new Dictionary<int, Vector3>();

    private int totalCards;
    private int positionIndex;
    public float distributionSpeed;
    private float cardWidth, cardHeight;
    private float delay;
    private Vector2 cardSize;
    private Vector2 cardPosition;
    Vector3 UpperBasePosition, lowerBasePosition;


    // Use this for initialization
    void Start()
    {
        totalCards = 0;
        positionIndex = 1;

        cardWidth = cardPrefab.GetComponent<RectTransform>().rect.width;
        cardHeight = cardPrefab.GetComponent<RectTransform>().rect.height;

        cardPosition = upperTransform.GetComponent<RectTransform>().anchoredPosition;

        CardTweenPosition();
    }
    private void CardTweenPosition()
    {
        // Example: upper anchored x 100 and card width 60 give x 40 for key 1 and x 100 for key 2,
        // one card width apart.
        float deltaGap = cardPosition.x - cardWidth;
        float outDeltaGap = cardPosition.x;

        for (int i = 1; i <= 2; i++)
        {
            outBetCardPosition.Add(i, new Vector2(deltaGap, cardPosition.y)); 
            inBetCardPosition.Add(i, new Vector2(deltaGap, cardPosition.y)); 
            deltaGap += cardWidth;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    //Distibute cards
    public void Next1()
    {
        GameObject clone = Instantiate(cardPrefab, transform.position, Quaternion.identity);
        totalCards++;
        clone.GetComponent<RectTransform>().Find("HIghLightSprite").gameObject.SetActive(false);
        // Odd counts go to the upper row and even counts to the lower, so each pair splits across
        // the rows.
        if (totalCards % 2 == 0)
        {
            clone.transform.SetParent(lowerTransform.transform);
        }
        else
        {
            clone.transform.SetParent(upperTransform.transform);
        }
        clone.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        // Moves in the new parent's local space toward the slot chosen by DistributeCards.
        clone.GetComponent<CardTweenScript>().TweenBegin(outBetCardPosition[positionIndex], distributionSpeed);
        
    }
    public void RoundFuntion()
    {
        delay = 0.5f;
        // Counts are cumulative over the game; a call after the target is reached only logs.
        if (totalCards >= 4)
        {
            Debug.Log("Round one is over");
            return;
        }
        StartCoroutine(DistributeCards(4, delay));
    }
    public void RoundOneFuntion()
    {
        delay = 0.5f;
        if (totalCards >= 4)
        {
            Debug.Log("Round one is over");
            return;
        }
        StartCoroutine(DistributeCards(4, delay));
    }

    public void RoundTwoFuntion()
    {
        delay = 0.5f;
        if (totalCards >= 12)
        {
            Debug.Log("Round two is over");
            return;
        }
        StartCoroutine(DistributeCards(12, delay));
    }

    public void RoundThreeFuntion()
    {
        delay = 0.35f;
        if (totalCards >= 24)
        {
            Debug.Log("Round Three is over");
            return;
        }
        StartCoroutine(DistributeCards(24, delay));
    }

    public void RoundFourFuntion()
    {
        delay = 0.35f;
        if (totalCards >= 40)
        {
            Debug.Log("Round Four is over");
            return;
        }
        StartCoroutine(DistributeCards(40, delay));
    }

    public void RoundFiveFuntion()
    {
        delay = 0.35f;
        if (totalCards >= 50)
        {
            Debug.Log("Round Five is over");
            return;
        }
        StartCoroutine(DistributeCards(50, delay));
    }

    IEnumerator DistributeCards(int maxCard , float t)
    {
        UpperBasePosition = upperTransform.GetComponent<RectTransform>().position;
        lowerBasePosition = lowerTransform.GetComponent<RectTransform>().position;

        // The loop starts from the current count, so a later round deals only the cards still
        // missing; from 12, RoundThreeFuntion deals 12 more.
        for (int i = totalCards; i < maxCard; i++)
        {
            // Flips positionIndex between 1 and 2 before the first card of each pair. From the
            // starting 1, cards 1 and 2 take slot 2, cards 3 and 4 take slot 1, and so on.
            if (totalCards % 2 == 0) {
                positionIndex = positionIndex % 2 + 1;
            }
            Next1();
            yield return new WaitForSeconds(t);
        }
    }

    void SetBasePosition()
    {
        // Picks a fixed x for both rows by aspect ratio: 1920 by 1080 gives about 1.78 and x 230,
        // while 16 by 10 gives 1.6 and x 180. It starts from the base positions stored by
        // DistributeCards, which stay zero until a deal has begun.
        float ratio = Camera.main.aspect;

        Vector3 upper = UpperBasePosition;
        Vector3 lower = lowerBasePosition;

        if(ratio >= 1.7f)
        {
            print("16:9");
            upper.x = lower.x = 230;
            upperTransform.GetComponent<RectTransform>().position = upper;
            lowerTransform.GetComponent<RectTransform>().position = lower;

        }
        else if(ratio >= 1.6f)
        {
            print("16:10");
            upper.x = lower.x = 180;
            upperTransform.GetComponent<RectTransform>().position = upper;
            lowerTransform.GetComponent<RectTransform>().position = lower;
        }
        else if (ratio >= 1.5f)
        {
            print("3:2");
            upper.x = lower.x = 150;
            upperTransform.GetComponent<RectTransform>().position = upper;
            lowerTransform.GetComponent<RectTransform>().position = lower;
        }
        else
        {
            print("Other");
            upper.x = lower.x = UpperBasePosition.x;
            upperTransform.GetComponent<RectTransform>().position = upper;
            lowerTransform.GetComponent<RectTransform>().position = lower;
        }

    }
}
