using UnityEngine;

public class ChipAnimationScript : MonoBehaviour
{
    /// <summary>
    /// Starting at 1 keeps LateUpdate from moving the chip until ResetChip sets this to 0.
    /// </summary>
    private float lerpMoving = 1; //so that at the start animation is not played
    Vector3 src, dest;
    bool destroy = false;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //End Animation
        if (lerpMoving > 0.5f && destroy)
        {
            Destroy(this.gameObject);
        }
    }

    void LateUpdate()
    {

        if (lerpMoving < 1)
        {
            lerpMoving += Time.deltaTime;
            // The step is distance * 2 * lerpMoving, so the chip arrives when lerpMoving reaches
            // 0.5, which at steady frame rate is about half a second after ResetChip.
            this.transform.position = Vector3.MoveTowards(src, dest, Vector3.Distance(src, dest) * 2 * lerpMoving);
        }
    }

    public void playChipAnimation(Vector3 _src, Vector3 _dest)
    {

    }
    public void ResetChip(Vector3 _src, Vector3 _dest)
    {
        lerpMoving = 0;
        destroy = true;
        src = _src;
        dest = _dest;
    }


}
