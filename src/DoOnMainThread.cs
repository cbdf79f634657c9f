using System;
using System.Collections.Generic;
using UnityEngine;

public class DoOnMainThread : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances; each Update drains the whole queue, including actions queued during
    /// the drain.
    /// </summary>
    public static readonly Queue<Action> ExecuteOnMainThread = new Queue<Action>();

    public virtual void Update()
    {
        while (ExecuteOnMainThread.Count > 0)
        {
            // An action that throws ends this frame's drain; the items still queued run on the
            // next frame.
            ExecuteOnMainThread.Dequeue().Invoke();
        }
    }
}
