/*
 * Holds inspector references to a card image and its side tag.
 */
using UnityEngine;
using UnityEngine.UI;
public class AndarBaharResult : MonoBehaviour
{
    [SerializeField] Image CardImage;
    [SerializeField] Image AndarOrBaharTag;
}
