/*
 * Slides a card toward a target local position by a fixed step of speed units per frame, not
 * scaled by frame time, stopping within 0.01; the Vector2 target sets local z to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardTweenScript : MonoBehaviour {

    public void TweenBegin(Vector2 targetPosition , float Zspeed)
    {
        StartCoroutine(StartTween(targetPosition, Zspeed));
    }

    IEnumerator StartTween(Vector2 targetPosition, float speed)
    {
        while (Vector3.Distance(transform.localPosition, targetPosition) >= 0.01)
        {
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, targetPosition, speed);
            yield return null;
        }

    }


}
