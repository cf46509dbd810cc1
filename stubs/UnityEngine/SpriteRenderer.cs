// Stand-in for Unity's SpriteRenderer (the engine is not on this machine): it holds its colour and draws nothing.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
    }
}
