// Part of the engine stand-in: coroutines and what they can wait on (null, WaitForSeconds,
// WaitForEndOfFrame, a Coroutine, a nested IEnumerator, an AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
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

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal string MethodName;
        internal bool Done;
        internal object Waiting;
        internal int Stamp;
        internal float ResumeTime;
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> All = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
            All.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in All)
            {
                if (c.Owner == (object)owner && which(c))
                {
                    c.Done = true;
                }
            }
            All.RemoveAll(c => c.Done);
        }

        private static void Advance(Coroutine c)
        {
            try
            {
                if (!c.Routine.MoveNext())
                {
                    c.Done = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                c.Done = true;
                Debug.LogException(ex);
                return;
            }
            object y = c.Routine.Current;
            if (y is IEnumerator nested)
            {
                y = Start(c.Owner, nested, null);
            }
            c.Waiting = y;
            c.Stamp = y is WaitForEndOfFrame ? Engine.EndOfFrameCount : Engine.Frame;
            if (y is WaitForSeconds wait)
            {
                c.ResumeTime = Time.time + wait.Seconds;
            }
        }

        private static bool Ready(Coroutine c)
        {
            switch (c.Waiting)
            {
                case WaitForSeconds _:
                    return Time.time >= c.ResumeTime;
                case WaitForEndOfFrame _:
                    return false;
                case Coroutine other:
                    return other.Done;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return c.Stamp < Engine.Frame;
            }
        }

        /// <summary>Resumes every coroutine whose wait is over, after the frame's Updates.</summary>
        internal static void Resume()
        {
            foreach (Coroutine c in All.ToArray())
            {
                if (!c.Done && Ready(c))
                {
                    Advance(c);
                }
            }
            All.RemoveAll(c => c.Done);
        }

        /// <summary>Resumes the coroutines that waited for this frame's end.</summary>
        internal static void EndOfFrame()
        {
            foreach (Coroutine c in All.ToArray())
            {
                if (!c.Done && c.Waiting is WaitForEndOfFrame && c.Stamp < Engine.EndOfFrameCount)
                {
                    Advance(c);
                }
            }
            All.RemoveAll(c => c.Done);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            Stop(owner, c => true);
        }
    }
}
