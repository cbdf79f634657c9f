/*
 * Pulses the object's uniform scale and spins it about Z every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PingPongEffect : MonoBehaviour
{
    public float speed = 1;
    public float minScale = 1;
    public float maxScale = 1;

    public float rotSpeed;

    private Image img;

    void Start()
    {
    }

    void Update()
    {
        // PingPong swings between 0 and maxScale, is scaled by the range and offset by minScale.
        // With min 1 and max 2 the scale moves from 1 to 3; with both at 1 it stays 1.
        float scale = minScale + Mathf.PingPong(Time.time * speed, maxScale) * (maxScale - minScale);
        transform.localScale = new Vector3(scale, scale, scale);

        transform.Rotate(0, 0, rotSpeed * Time.deltaTime);
    }
}
