/*
 * Passes this object's Transform and its serialized range to RBChangeBetPositions when SetBetRange
 * is called.
 */
using UnityEngine;

public class RBBetRange : MonoBehaviour
{
    [SerializeField]
    int _range;
    [SerializeField]
    RBChangeBetPositions _betPositions;
    void Start()
    {
        // If nothing was assigned in the inspector, the first RBChangeBetPositions found in the
        // scene is used.
        if(_betPositions == null)
        {
            _betPositions = (RBChangeBetPositions) FindObjectOfType(typeof(RBChangeBetPositions));
        }
    }

    public void SetBetRange()
    {
        _betPositions.SetBetRange(this.transform, _range);
    }
}
