/*
 * Highlights an Image on hover by setting its alpha to 0.5 on HoverEnter and back to 0 on
 * HoverExit, keeping its RGB; both calls need Start to have cached the Image first.
 */
using UnityEngine;
using UnityEngine.UI;

public class HoverImageScript : MonoBehaviour {

    public enum NumType { NONE, EVEN_BLACK, EVEN_RED, ODD_BLACK, ODD_RED}
    [SerializeField]
    public NumType numType;

    Image thisimage;
    


	// Use this for initialization
	void Start () {

        thisimage = GetComponent<Image>();
    }
    public void HoverEnter()
    {
        Color setColor = thisimage.color;
        setColor.a = 0.5f;
        thisimage.color = setColor;

    }

    public void HoverExit()
    {
        Color setColor = thisimage.color;
        setColor.a = 0f;
        thisimage.color = setColor;
    }
}
