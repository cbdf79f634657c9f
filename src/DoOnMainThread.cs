/*
 * Other threads enqueue actions into the static queue under a lock on it; Update drains them on
 * the main thread, invoking each outside the lock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DoOnMainThread : MonoBehaviour
{
    public static readonly Queue<Action> ExecuteOnMainThread = new Queue<Action>();

    public virtual void Update()
    {
        while (true)
        {
            Action action;
            lock (ExecuteOnMainThread)
            {
                if (ExecuteOnMainThread.Count == 0) break;
                action = ExecuteOnMainThread.Dequeue();
            }
            action.Invoke();
        }
    }
}
