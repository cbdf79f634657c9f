/*
 * Moves a card image from a source point to a destination while optionally flipping it, by
 * squeezing its width along scaleCurve and swapping in a new sprite partway through.
 * PlayCardAnimation sets up a move plus a flip, SplitAnimation a move alone, and FlipCard a flip
 * in place. ResetCard moves and flips the card, then destroys it. Moves started while destroy is
 * false call back into the deck region once their timer reaches 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BJCardScript : MonoBehaviour
{
    public AnimationCurve scaleCurve;
    private float duration = 0.5f;

    BJDeckRegion deck;
    Sprite destImg, srcImg;
    Vector3 src, dest;
    float lerpMoving = 0f;
    bool flip = false;
    bool split = false;
    Vector3 currLocalScale, targetScale;
    bool destroy = false;
    float currScale = 0f;

    // Start is called before the first frame update
    void Start()
    {
        srcImg = gameObject.GetComponent<Image>().sprite;
    }

    // Update is called once per frame
    void Update()
    {
        // lerpMoving passes 0.5 only after the move has already reached its destination, so a
        // reset card vanishes right on arrival.
        if (lerpMoving > 0.5f && destroy)
        {
            Destroy(gameObject);
        }
    }

    void LateUpdate()
    {
        if (lerpMoving < 1f)
        {
            lerpMoving += Time.deltaTime;
            // Each frame the step is measured from src, not from the current position, and allows
            // twice the full distance times elapsed time. The card therefore arrives after 0.5
            // seconds. For example, with a distance of 10 at lerpMoving 0.25, the step is 5, which
            // is halfway.
            transform.position = Vector3.MoveTowards(src, dest, Vector3.Distance(src, dest) * 2f * lerpMoving);
            // lerpMoving crosses 1 only once per animation, so the deck is notified once.
            if (lerpMoving >= 1f && !destroy)
            {
                deck.OnCardAnimationComplete();
            }
        }
    }
    public void PlayCardAnimation(BJDeckRegion _deck, Vector3 _src, Vector3 _dest, Sprite _destSprite, Vector3 _targetScale)
    {
        deck = _deck;

        lerpMoving = 0f;
        destImg = _destSprite;

        transform.position = _src;
        src = _src;
        dest = _dest;

        flip = true;

        currLocalScale = transform.localScale;
        targetScale = _targetScale;

        StartCoroutine(Flip());
    }
    public void SplitAnimation(BJDeckRegion _deck, Vector3 _src, Vector3 _dest)
    {
        deck = _deck;
        lerpMoving = 0f;
        transform.position = _src;
        src = _src;
        dest = _dest;
    }

    public void ResetCard(Vector3 _dest, Sprite _destSprite,Vector3 _targetScale)
    {
        destroy = true;
        lerpMoving = 0f;
        src = transform.position;
        dest = _dest;

        destImg = _destSprite;

        currLocalScale = transform.localScale;
        targetScale = _targetScale;
        StartCoroutine(Flip());
    }

    public void FlipCard(Sprite _destSprite)
    {
        destImg = _destSprite;
        StartCoroutine(Flip());
    }

    IEnumerator Flip()
    {
        float time = 0f;

        // time grows by deltaTime / duration, so a flip lasts about 0.5 seconds. Width is the
        // curve value times the width captured when the animation was set up. FlipCard does not
        // capture it again, so it reuses the last captured width.
        while (time <= 1f)
        {
            float scale = scaleCurve.Evaluate(time);
            time += Time.deltaTime / duration;
            Vector3 localScale = transform.localScale;
            localScale.x = scale * currLocalScale.x;
            transform.localScale = localScale;
            // From halfway through the flip onward, every frame sets the destination sprite.
            if (time >= 0.5f)
            {
                gameObject.GetComponent<Image>().sprite = destImg;
            }

            // Each step waits for a fixed update, but time still advances by Time.deltaTime.
            yield return new WaitForFixedUpdate();
        }
    }
}
