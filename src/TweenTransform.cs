/*
 * Moves a RectTransform's local position from a start point to an end point in a coroutine and
 * reports when it arrives.
 */
using UnityEngine;
using System.Collections;

public class TweenTransform : MonoBehaviour
{
    private RectTransform myTransform;
    private bool finishBool;

    private void init()
    {
        myTransform = GetComponent<RectTransform>();
        finishBool = false;
    }

    public void PlayTween(Vector3 srcPos, Vector3 dstPos, float fSpeed)
    {
        init();
        StartCoroutine(TweenBegin(srcPos, dstPos, fSpeed));
    }

    private IEnumerator TweenBegin(Vector3 frmPos, Vector3 toPos, float speed)
    {
        myTransform.localPosition = frmPos;
        while (Vector3.Distance(myTransform.localPosition, toPos) >= 0.01f)
        {
            // speed is a distance per frame, not per second: 10 units at speed 2 takes 5 frames.
            // With a speed of 0 or less the point never comes within 0.01 and IsFinished stays
            // false.
            myTransform.localPosition = Vector3.MoveTowards(myTransform.localPosition, toPos, speed);
            yield return null;
        }
        // init resets finishBool on each PlayTween, so IsFinished describes only the latest tween.
        finishBool = true;
    }

    public bool IsFinished()
    {
        return finishBool;
    }
}
