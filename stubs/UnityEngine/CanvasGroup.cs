// Stand-in for Unity's CanvasGroup (the engine is not on this machine): it holds its alpha and draws nothing.
namespace UnityEngine
{
    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
    }
}
