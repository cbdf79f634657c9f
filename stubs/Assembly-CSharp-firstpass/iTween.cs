// Replacement of the iTween Unity script: MoveTo and RotateTo with a target and a time, eased linearly.
using UnityEngine;

/// <summary>
/// Added to the target object; moves it to a world position or turns it to world Euler angles over
/// the given seconds. A new call of the same kind takes over from the running one.
/// </summary>
public class iTween : MonoBehaviour
{
    bool rotate;
    bool running;
    float time;
    float elapsed;
    Vector3 fromPosition;
    Vector3 toPosition;
    Quaternion fromRotation;
    Quaternion toRotation;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        iTween tween = Begin(target, false, time);
        tween.fromPosition = target.transform.position;
        tween.toPosition = position;
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        iTween tween = Begin(target, true, time);
        tween.fromRotation = target.transform.rotation;
        tween.toRotation = Quaternion.Euler(rotation);
    }

    static iTween Begin(GameObject target, bool rotate, float time)
    {
        iTween tween = null;
        foreach (iTween other in target.GetComponents<iTween>())
        {
            if (other.rotate == rotate)
            {
                tween = other;
            }
        }
        if (tween == null)
        {
            tween = target.AddComponent<iTween>();
            tween.rotate = rotate;
        }
        tween.time = time;
        tween.elapsed = 0f;
        tween.running = true;
        return tween;
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        if (rotate)
        {
            transform.rotation = Quaternion.Slerp(fromRotation, toRotation, t);
        }
        else
        {
            transform.position = Vector3.Lerp(fromPosition, toPosition, t);
        }
        running = t < 1f;
    }
}
