// Stand-in for Unity's RectTransform (the engine is not on this machine).
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
