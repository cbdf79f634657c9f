/*
 * Scales the object up to 1.3 on pointer enter and back to 1 on exit, overwriting any other scale
 * it had.
 */
using UnityEngine;

public class OnMouseHover : MonoBehaviour
{
    public void PointerEnter()
    {
        transform.localScale = new Vector3(1.3f, 1.3f,1.3f);
    }
    public void PointerExit()
    {
        transform.localScale = new Vector3(1.0f, 1.0f,1.0f);
    }
  
}
