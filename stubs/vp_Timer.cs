// Stand-in for vp_Timer: calls back once after the delay, on the engine's frame loop, unless the
// handle was cancelled.
using System;
using UnityEngine;

public class vp_Timer
{
    public delegate void Callback();

    /// <summary>
    /// A scheduled call; Active until it runs or is cancelled.
    /// </summary>
    public class Handle
    {
        internal Action pending;

        public bool Active
        {
            get { return pending != null; }
        }

        public void Cancel()
        {
            if (pending != null)
            {
                ConsoleHost.Remove(pending);
                pending = null;
            }
        }
    }

    public static void In(float delay, Callback callback, Handle timerHandle = null)
    {
        Handle handle = timerHandle ?? new Handle();
        handle.Cancel();
        float due = Time.time + delay;
        Action step = null;
        step = () =>
        {
            if (Time.time + 1e-6 >= due)
            {
                handle.Cancel();
                callback();
            }
        };
        handle.pending = step;
        ConsoleHost.EachFrame(step);
    }
}
