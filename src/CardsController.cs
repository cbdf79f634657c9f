/*
 * Deals Andar and Bahar cards from data pushed by AndharBaharGameManager events and flips the
 * house card. The two '|'-separated card strings are interleaved starting with Bahar. A coroutine
 * then spawns one card per entry at the house card, tweens it to slot 0 or 1 in turn and nudges
 * that slot 25 units right, so the cards fan out in two rows. Spawned cards stay in ActiveCards
 * until the clear event destroys them. Start must run before any deal, since it saves the slots'
 * start positions and the card scale.
 */
using Sfs2X.Entities.Data;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
public class CardsController : MonoBehaviour
{

    public delegate void DistributionDoneDetails();
    public static event DistributionDoneDetails DistributionDone;
    [SerializeField]
    GameObject houseCard;
    DestroyCard Cards;
    private string houseCardNo, AndarCardNo, BaharCardNo;
    private string[] cards1, cards2, MergerdCards, newCombineCardsArr;
    private string ReversehouseCardNo;
    [SerializeField]
    Transform[] AndarBaharPos;
    Vector2 andarStartPos, baharStartPos;
    /// <summary>
    /// Set in Start as screen size over the reference resolution times 1.8; a 1920x1080 screen
    /// gives 1.2 × 1.8 = 2.16 on both axes, so a card becomes about 91 by 143.
    /// </summary>
    float scalingModuluX, scalingModuluY, deviceWidth, deviceHeight;
    float defaultSizex = 42, defaultSizeY = 66;
    float defaultWidth = 1600, defaultHeight = 900;
    [SerializeField]
    GameObject CardPrefab;
    List<GameObject> ActiveCards = new List<GameObject>();
    System.Collections.IEnumerator TweenCardRoutine, HouseCardRotationIenum;

    int disCount;
    /// <summary>
    /// Starts true so a house card that arrives before any deal does not wait in RotateCards;
    /// DistributeCards sets it false and the deal routines set it back to true when they end.
    /// </summary>
    bool IsDistributingDone = true;
    bool distributionOperationStarted;
    /// <summary>
    /// OnDisable removes the same three handlers, so re-enabling does not add duplicates. The
    /// Andar/Bahar event is reached through AndharBaharGameManager.Instance, which must exist when
    /// this component enables.
    /// </summary>
    private void OnEnable()
    {

        AndharBaharGameManager.cardsDetailsSubScription += OnHouseCardDisplay;
        AndharBaharGameManager.Instance.AndarBaharCardsDetailSubScription += DistributeCards;
        AndharBaharGameManager.clearCardDetailsSubScription += ClearDeck;
    }


    private void DistributeCards(ISFSObject datObject)
    {
        IsDistributingDone = false;
        AndarCardNo = datObject.GetUtfString("cardsForAndar");
        Debug.Log("andhar no" + AndarCardNo);
        cards1 = getCardsList(AndarCardNo);

        BaharCardNo = datObject.GetUtfString("cardsForBahar");
        Debug.Log("Bahar no" + BaharCardNo);
        cards2 = getCardsList(BaharCardNo);

        MergerdCards = new string[cards1.Length + cards2.Length];
        // Bahar is passed first, so it takes the even indices: Bahar [B1,B2] and Andar [A1] give
        // [B1,A1,B2], and the first card goes to slot 0.
        MergerdCards = alternateMerge(cards2, cards1, cards2.Length, cards1.Length, MergerdCards);

        TweenCardRoutine = TweenRoutine(MergerdCards);
        StartCoroutine(TweenCardRoutine);

    }



    /// <summary>
    /// Spawns one card every 0.5 s of real time, so Time.timeScale does not change the pace. After
    /// each card its slot is shifted right by offset, so the next card in that row lands 25 units
    /// further along. Once the loop ends, both flags are updated, DistributionDone fires and the
    /// slots return to the positions saved in Start.
    /// </summary>
    IEnumerator TweenRoutine(string[] mergerdCards)
    {
        distributionOperationStarted = true;

        int posTrackNo = 0, offset = 25;
        for (int i = 0; i < mergerdCards.Length; i++)
        {
            GameObject go = GetCloneObj(CardPrefab, houseCard.transform.position, transform);
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(defaultSizex * scalingModuluX, defaultSizeY * scalingModuluY);
            ActiveCards.Add(go);
            go.GetComponent<Image>().sprite = SpriteManager.Instance.GetSpriteOfName(mergerdCards[i]);
            // A name with no sprite gets its clone destroyed, but the slot still advances, so
            // later cards keep their places.
            if (go.GetComponent<Image>().sprite == null)
            {
                Destroy(go);
            }

            iTween.MoveTo(go, AndarBaharPos[posTrackNo].position, .5f);

            if (posTrackNo ==0)
            {
                AndarBaharPos[posTrackNo].position=new Vector2(AndarBaharPos[posTrackNo].position.x + offset, AndarBaharPos[posTrackNo].position.y);
                posTrackNo = 1;
            }
            else
            {
                AndarBaharPos[posTrackNo].position = new Vector2(AndarBaharPos[posTrackNo].position.x + offset, AndarBaharPos[posTrackNo].position.y);

                posTrackNo = 0;
            }
            yield return new WaitForSecondsRealtime(.5f);
        }
        distributionOperationStarted = false;
        IsDistributingDone = true;
        DistributionDone?.Invoke();

        AndarBaharPos[0].position = baharStartPos;
        AndarBaharPos[1].position = andarStartPos;
    }


    /// <summary>
    /// Deals the same way as TweenRoutine but with 0.01 s tweens and waits, so a full deal is laid
    /// out almost at once. Each card joins ActiveCards after its wait, and the slots reset only 0.5
    /// s after DistributionDone fires.
    /// </summary>
    IEnumerator OnFocusTweenRoutine(string[] mergerdCards)
    {

        int posTrackNo = 0, offset = 25;
        for (int i = 0; i < mergerdCards.Length; i++)
        {
            GameObject go = GetCloneObj(CardPrefab, houseCard.transform.position, transform);
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(defaultSizex * scalingModuluX, defaultSizeY * scalingModuluY);

            go.GetComponent<Image>().sprite = SpriteManager.Instance.GetSpriteOfName(mergerdCards[i]);
            if (go.GetComponent<Image>().sprite == null)
            {
                Destroy(go);
               
            }
            iTween.MoveTo(go, AndarBaharPos[posTrackNo].position, .01f);

            if (posTrackNo == 0)
            {
                AndarBaharPos[posTrackNo].position = new Vector2(AndarBaharPos[posTrackNo].position.x + offset, AndarBaharPos[posTrackNo].position.y);
                posTrackNo = 1;
            }
            else
            {
                AndarBaharPos[posTrackNo].position = new Vector2(AndarBaharPos[posTrackNo].position.x + offset, AndarBaharPos[posTrackNo].position.y);

                posTrackNo = 0;
            }
            yield return new WaitForSecondsRealtime(.01f);
           ActiveCards.Add(go);
        }
        IsDistributingDone = true;
        DistributionDone?.Invoke();
        yield return new WaitForSecondsRealtime(.5f);
        AndarBaharPos[0].position = baharStartPos;
        AndarBaharPos[1].position = andarStartPos;
        distributionOperationStarted = false;
    }


    private void OnDisable()
    {
        AndharBaharGameManager.cardsDetailsSubScription -= OnHouseCardDisplay;
        AndharBaharGameManager.Instance.AndarBaharCardsDetailSubScription -= DistributeCards;
        AndharBaharGameManager.clearCardDetailsSubScription -= ClearDeck;
    }

    void ClearDeck()
    {
        foreach (GameObject go in ActiveCards)
        {
            Destroy(go);
        }
        ActiveCards.Clear();
    }

    void Start()
    {
        // Gives slot 0 the x of slot 1 while keeping its own y, so both rows start at the same x
        // before the start positions are saved.
        AndarBaharPos[0].position = new Vector2(AndarBaharPos[1].position.x, AndarBaharPos[0].position.y);
        houseCard.SetActive(false);
        baharStartPos = AndarBaharPos[0].position;
        andarStartPos = AndarBaharPos[1].position;

        deviceWidth = Screen.width;
        deviceHeight = Screen.height;
        scalingModuluX = (deviceWidth / defaultWidth) * 1.8f;
        scalingModuluY = (deviceHeight / defaultHeight) * 1.8f;

    }


    void OnApplicationPause(bool focus)
    {
    }
    /// <summary>
    /// next picks the key: nextHandDealerCard for a following hand, dealerCard otherwise. The
    /// sprite named "xx" stays on the house card until RotateCards swaps in the real one partway
    /// through the flip.
    /// </summary>
    private void OnHouseCardDisplay(ISFSObject datObject, bool next)
    {
        if (next)
        {
            houseCardNo = datObject.GetUtfString("nextHandDealerCard");
        }
        else
        {
            houseCardNo = datObject.GetUtfString("dealerCard");

        }
        Debug.Log("house" + houseCardNo);
        houseCard.GetComponent<Image>().sprite = SpriteManager.Instance.GetSpriteOfName("xx");

        HouseCardRotationIenum = RotateCards(houseCardNo, next);
        StartCoroutine(HouseCardRotationIenum);

    }

    /// <summary>
    /// Hides the card and waits 0.5 s; when isNotAtStart it also waits for any running deal to
    /// finish. It then shows the card, waits 1 s, turns it edge-on (270° on Y) over 0.25 s, swaps
    /// the sprite 1 s later and turns it back to 0°. These waits use scaled time, unlike the deal
    /// routines.
    /// </summary>
    IEnumerator RotateCards(string cardNo, bool isNotAtStart)
    {
        houseCard.SetActive(false);

        yield return new WaitForSeconds(.5f);
        if (isNotAtStart)
        {
            yield return new WaitUntil(() => IsDistributingDone);
        }

        houseCard.SetActive(true);
        yield return new WaitForSeconds(1);
        iTween.RotateTo(houseCard, new Vector3(0, 270, 0), .25f);
        yield return new WaitForSeconds(1f);
        houseCard.GetComponent<Image>().sprite = SpriteManager.Instance.GetSpriteOfName(cardNo);
        iTween.RotateTo(houseCard, new Vector3(0, 0, 0), .25f);

    }

    public static string Reverse(string s)
    {
        char[] charArray = s.ToCharArray();
        System.Array.Reverse(charArray);
        return new string(charArray);
    }


    /// <summary>
    /// localPosition is set while the clone has no parent, so it equals the world position;
    /// SetParent then keeps that world position, which leaves the card exactly at pos.
    /// </summary>
    public GameObject GetCloneObj(GameObject prefab, Vector3 pos, Transform parent)
    {
        GameObject go = Instantiate(prefab) as GameObject;
        go.transform.localPosition = pos;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Splits on '|', so "a|b" gives two entries; null is treated as an empty string and gives one
    /// empty entry.
    /// </summary>
    public string[] getCardsList(string cardsString)
    {
        if (cardsString != null)
        {
            return cardsString.Split('|');
        }
        else
        {
            return "".Split('|');
        }
    }

    /// <summary>
    /// Interleaves first and second into third while both last, then appends the leftover tail:
    /// [a,b,c] with [x] gives [a,x,b,c]. third must hold at least n1 + n2 entries; it is filled in
    /// place and returned.
    /// </summary>
    string[] alternateMerge(string[] first,
                       string[] second,
                       int n1, int n2,
                       string[] third)
    {
        // indices in first and second arrays
        int i = 0, j = 0;

        // index in resultant array
        int k = 0;

        // Traverse both arrays
        while (i < n1 && j < n2)
        {

            // Add element from first
            third[k++] = first[i++];

            // Add element from second
            third[k++] = second[j++];
        }

        // Add remaining elements (if remains) from
        // first array to resultant array
        while (i < n1)
            third[k++] = first[i++];

        // Add remaining elements (if remains) from
        // second array to resultant array
        while (j < n2)
            third[k++] = second[j++];

        return third;
    }
}
