// Stand-in for Unity's coroutine scheduler and its yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private readonly MonoBehaviour owner;
        private Func<bool> ready = () => true;
        private bool atEndOfFrame;
        private bool done;

        private Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            running.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        internal void Stop()
        {
            done = true;
            running.Remove(this);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in running.Where(c => c.owner == (object)owner).ToList()) c.Stop();
        }

        internal static void StopEverything()
        {
            foreach (var c in running.ToList()) c.Stop();
        }

        // Resumes the coroutines whose wait is over: the frame's pass, or the end-of-frame pass.
        internal static void Resume(bool endOfFrame)
        {
            foreach (var c in running.ToList())
                if (!c.done && c.atEndOfFrame == endOfFrame && c.ready()) c.Advance();
        }

        private void Advance()
        {
            while (!done)
            {
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e.ToString()); Stop(); return; }
                if (done) return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                atEndOfFrame = false;
                float now = Time.time, real = Time.realtimeSinceStartup;
                switch (top.Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w: ready = () => Time.time >= now + w.seconds; break;
                    case WaitForSecondsRealtime w: ready = () => Time.realtimeSinceStartup >= real + w.seconds; break;
                    case WaitUntil w: ready = w.predicate; break;
                    case Coroutine other: ready = () => other.done; break;
                    case WaitForEndOfFrame _: atEndOfFrame = true; ready = () => true; break;
                    default: int frame = Time.frameCount; ready = () => Time.frameCount > frame; break;
                }
                return;
            }
        }
    }
}
