// Stand-in for Unity's WaitUntil (the engine is not on this machine): a coroutine that yields it resumes on
// the first later frame where the predicate is true.
using System;

namespace UnityEngine
{
    public class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }
}
