// Stand-in for Unity's UI Image (the engine is not on this machine): it holds its values and draws nothing.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float fillAmount { get; set; } = 1;
        public Sprite sprite { get; set; }
    }
}
