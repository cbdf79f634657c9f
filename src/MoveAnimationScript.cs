/*
 * Moves an object in a straight line from a source to a destination over about half a second;
 * PlayAnimation starts the move and LateUpdate drives it.
 */
using UnityEngine;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

public class MoveAnimationScript : MonoBehaviour
{
    float lerpMoving = 1f;
    Vector3 src, dest;
    // Use this for initialization
    void Start()
    {

    }
    void LateUpdate()
    {
        if (lerpMoving < 1)
        {
            lerpMoving += Time.deltaTime;
            // The allowed distance grows with time and is always measured from src, capped at
            // dest. With points 4 units apart, the object is 2 units along after 0.25 s and
            // arrives at 0.5 s; updates stop once lerpMoving reaches 1.
            transform.position = Vector3.MoveTowards(src, dest, (Vector3.Distance(src, dest) * 2) * lerpMoving);
        }
    }

    public void PlayAnimation(Vector3 _src, Vector3 _dest)
    {
        lerpMoving = 0f;
        transform.position = _src;
        src = _src;
        dest = _dest;
    }
}
