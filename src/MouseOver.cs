/*
 * Enlarges its transform to 1.2 on pointer enter and restores 1 on exit or click; the Vector2
 * assignment sets z scale to 0.
 */
using UnityEngine;
public class MouseOver : MonoBehaviour
{
 
    void OnDisable() {
       Debug.Log("who disable me!");
    }

    public void PointerEnter()
    {
        transform.localScale = new Vector2(1.2f, 1.2f);
    }

    public void PointerExit()
    {
        transform.localScale = new Vector2(1f, 1f);
    }

    public void PointerClick()
    {
        transform.localScale = new Vector2(1f, 1f);
    }

}
