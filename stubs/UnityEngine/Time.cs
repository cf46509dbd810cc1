// Stand-in for Unity's Time (the engine is not on this machine): Engine moves it on each frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }
}
