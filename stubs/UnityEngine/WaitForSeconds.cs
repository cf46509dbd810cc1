// Stand-in for Unity's WaitForSeconds (the engine is not on this machine): a coroutine that yields it resumes
// on the first frame at or after that many seconds.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
