using UnityEngine;
using UnityEngine.UI;

public class ImageAnimation : MonoBehaviour
{
    public Sprite[] sprites; // Assign images (1,2,3,4...) in Inspector


    public int spritePerFrame = 6; // default is 6
    public bool loop = true;
    public bool destroyOnEnd = false;

    int index = 0;    // initially it points to 1st image
    Image image;

    int frame = 0;    // used as counter

    void Awake()
    {
        image = GetComponent<Image>(); // assign current Image component
    }

    // Update is called once per frame
    void Update()
    {
        // When not looping, index stays at sprites.Length after the last sprite and the animation
        // stops.
        if (!loop && index == sprites.Length)
            return;

        frame++;
        // The sprite changes once every spritePerFrame frames. At 60 fps, the default of 6 gives
        // 10 sprites per second.
        if (frame < spritePerFrame)
            return;

        image.sprite = sprites[index];
        frame = 0;
        index++;
        if (index >= sprites.Length)
        {
            if (loop) index = 0;


            // This runs at the end of the first pass even when loop is true.
            if (destroyOnEnd)
                Destroy(gameObject);

        }
    }

}
