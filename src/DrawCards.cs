/*
 * Spawns a randomly chosen card prefab on each click and slides it to the player area. OnClick
 * instantiates one of the two prefabs registered in Start and starts a coroutine that moves the
 * new card from deckPosition to playerArea over five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DrawCards : MonoBehaviour
{
    public GameObject card1, card2, suffleArea, playerArea , deckPosition;
    List<GameObject> cards = new List<GameObject>();
    // Start is called before the first frame update
    void Start()
    {
        cards.Add(card1);
        cards.Add(card2);
    }

    public void OnClick()
    {
        Debug.Log("on click called");
        
        // The bound of 1 sets how many cards are drawn per click.
        for (int i = 0; i < 1; i++)
        {
            GameObject card = Instantiate(cards[Random.Range(0, cards.Count)], new Vector3(0, 0, 0), Quaternion.identity);
            StartCoroutine(LerpPosition(card.transform, card.transform.position, playerArea.transform.position, 5));
        }
    }

    /// <summary>
    /// Overload that moves this component's own transform instead of a given one.
    /// </summary>
    IEnumerator LerpPosition(Vector2 startPosition, Vector2 targetPosition, float duration)
    {
        return LerpPosition(transform, startPosition, targetPosition, duration);
    }

    private IEnumerator LerpPosition(Transform mover, Vector2 startPosition, Vector2 targetPosition, float duration)
    {
        float time = 0;
        // The startPosition argument is not used, so motion always begins at deckPosition's
        // position when the coroutine starts.
        Vector2 startPos = deckPosition.transform.position;
        while (time < duration)
        {
            // For a duration of 5, at time 2.5 the fraction is 0.5 and the card sits halfway
            // between deck and target.
            mover.position = Vector2.Lerp(startPos, targetPosition, time / duration);
            time += Time.deltaTime;
            yield return null;
        }
        // The last loop step has a fraction below 1, so the card is snapped exactly onto the
        // target.
        mover.position = targetPosition;
    }

    /// <summary>
    /// Reads the starting rotation from CAR but writes the rotation of this component's own
    /// transform.
    /// </summary>
    IEnumerator LerpFunction(Quaternion endValue, float duration , GameObject CAR)
    {
        float time = 0;
        Quaternion startValue = CAR.transform.rotation;
        while (time < duration)
        {
            transform.rotation = Quaternion.Lerp(startValue, endValue, time / duration);
            time += Time.deltaTime;
            yield return null;
        }
        transform.rotation = endValue;
    }
}
