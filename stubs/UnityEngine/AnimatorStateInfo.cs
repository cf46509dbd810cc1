// Stand-in for Unity's AnimatorStateInfo (the engine is not on this machine).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string name;

        public AnimatorStateInfo(string name, float normalizedTime)
        {
            this.name = name;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name) => name == this.name;
    }
}
