// Stand-in for Unity's Coroutine (the engine is not on this machine): runs its body up to each yield;
// null waits a frame, WaitForSeconds and WaitUntil wait as Unity's do, and a yielded IEnumerator runs nested.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal bool stopped;
        readonly Stack<IEnumerator> bodies = new Stack<IEnumerator>();
        Func<bool> ready;

        internal Coroutine(MonoBehaviour owner, IEnumerator body)
        {
            this.owner = owner;
            bodies.Push(body);
        }

        internal bool Ready() => ready();

        internal void Resume()
        {
            while (bodies.Count > 0 && !stopped)
            {
                var body = bodies.Peek();
                if (!body.MoveNext())
                {
                    bodies.Pop();
                    continue;
                }
                switch (body.Current)
                {
                    case IEnumerator nested:
                        bodies.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        float until = Time.time + wait.seconds;
                        ready = () => Time.time >= until;
                        return;
                    case WaitUntil wait:
                        ready = wait.predicate;
                        return;
                    default:
                        ready = () => true;
                        return;
                }
            }
            stopped = true;
        }
    }
}
