using UnityEngine;
using UnityEngine.UI;

public class TestCode : MonoBehaviour
{
    public RuntimeAnimatorController[] animControllerArray;
    private SpriteRenderer ren;
    private Image img;
    private Animator anim;
    private int index;

    Sprite oldSprite;

    bool isAnimate;

    // Start is called before the first frame update
    void Start()
    {
        ren = this.GetComponent<SpriteRenderer>();
        img = this.GetComponent<Image>();
        anim = this.GetComponent<Animator>();
        oldSprite = img.sprite;
        isAnimate = false;
    }

    void LateUpdate()
    {
        if (Input.GetKeyUp(KeyCode.Y))
        {
            isAnimate = !isAnimate;
        }

        if (Input.GetKeyUp(KeyCode.I))
        {
            // While mirroring is on, the copy below runs later in the same frame and overwrites
            // this restore, so the restore only sticks when mirroring is off.
            img.sprite = oldSprite;
        }

        if(ren && img && animControllerArray.Length != 0 && isAnimate)
        {
            if (Input.GetKeyUp(KeyCode.U))
            {
                anim.runtimeAnimatorController = animControllerArray[index];

                index++;

                // Wraps the index, e.g. with three controllers it goes 0, 1, 2 and back to 0.
                if (index>animControllerArray.Length-1)
                {
                    index = 0;
                }
            }
            // Copied every frame so the Image shows the renderer's current animation frame.
            img.sprite = ren.sprite;
        }
    }
}
