// Stand-in for the Unity engine (UnityEngine): coroutines and their yield instructions.
// Written from the game's calls and Unity's public API.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines move on only when RunFrame runs. Each one keeps the frame and time it may resume
    /// at, or the coroutine it waits on, and it ends once its owner is destroyed.
    /// </summary>
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal bool Done;
        internal int ResumeFrame;
        internal double ResumeAt;
        internal Coroutine WaitingOn;
        internal Coroutine Waiter;

        // Ends the coroutine; one that ran to its end lets the coroutine waiting on it go on.
        internal void Finish(bool completed = false)
        {
            if (Done)
            {
                return;
            }
            Done = true;
            Coroutines.Active.Remove(this);
            Coroutine waiter = Waiter;
            Waiter = null;
            if (completed && waiter != null && !waiter.Done)
            {
                waiter.WaitingOn = null;
                Coroutines.Advance(waiter);
            }
        }
    }

    static class Coroutines
    {
        internal static readonly List<Coroutine> Active = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { Owner = owner, Routine = routine };
            Active.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine up to its next yield and records what it waits for.
        internal static void Advance(Coroutine co)
        {
            while (true)
            {
                bool more;
                try
                {
                    more = co.Routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.Finish();
                    return;
                }
                if (co.Done)
                {
                    return;
                }
                if (!more)
                {
                    co.Finish(true);
                    return;
                }
                object yielded = co.Routine.Current;
                if (yielded is IEnumerator nested)
                {
                    yielded = Start(co.Owner, nested);
                }
                if (yielded is Coroutine inner)
                {
                    if (inner.Done)
                    {
                        continue;
                    }
                    inner.Waiter = co;
                    co.WaitingOn = inner;
                    return;
                }
                // Anything else yielded, null included, resumes on the next frame, and a
                // WaitForSeconds also holds until its time. Unity gives instructions such as
                // WaitForEndOfFrame or WaitForFixedUpdate their own timing.
                co.ResumeFrame = Engine.FrameCount + 1;
                co.ResumeAt = yielded is WaitForSeconds wait ? Engine.TimeNow + wait.Seconds : 0;
                return;
            }
        }

        internal static void RunFrame()
        {
            foreach (var co in Active.ToArray())
            {
                if (co.Done || co.WaitingOn != null || Engine.FrameCount < co.ResumeFrame || Engine.TimeNow + 1e-6 < co.ResumeAt)
                {
                    continue;
                }
                if (!co.Owner)
                {
                    co.Finish();
                    continue;
                }
                Advance(co);
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine) =>
            Active.Find(co => co.Owner == (object)owner && co.Routine == routine)?.Finish();

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in Active.FindAll(co => co.Owner == (object)owner))
            {
                co.Finish();
            }
        }
    }
}
