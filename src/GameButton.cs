/*
 * On mouse down, sends Message to the parent's CardGame component.
 */
using UnityEngine;

public class GameButton : MonoBehaviour 
{
    public string Message;

    private void OnMouseDown()
    {
        transform.parent.gameObject.GetComponent<CardGame>().OnButton(Message);
    }
}
