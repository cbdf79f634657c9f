/*
 * Flips a card by driving the object's X scale along scaleCurve over duration seconds, and swaps
 * the Image sprite to dest halfway through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardFlipper : MonoBehaviour
{
    public AnimationCurve scaleCurve;
    float duration = 0.5f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void FlipCard(Sprite src, Sprite dest, string card)
    {
        StartCoroutine(Flip(src, dest, card));
    }

    /// <summary>
    /// time runs from 0 to 1 over 0.5 seconds, and the sprite swaps once it passes 0.5 (about 0.25
    /// s). The curve's value near that point decides how visible the swap is.
    /// </summary>
    IEnumerator Flip(Sprite src, Sprite dest, string card)
    {
        bool flipped = false;
        float time = 0;
        while (time <= 1f)
        {
            float scaleX = scaleCurve.Evaluate(time);
            // The curve is sampled before time advances, so each step shows the previous step's
            // position. At 60 fps the step is about 0.033.
            time += Time.deltaTime / duration;
            Vector3 s = transform.localScale;
            s.x = scaleX;
            transform.localScale = s;
            if (time >= 0.5f && !flipped)
            {
                flipped = true;
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = dest;
            }
            yield return new WaitForFixedUpdate();
        }
    }
}
