// Stand-in for Unity's Sprite (the engine is not on this machine): a blank placeholder of a given size, for
// the art that the project does not hold.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Bounds bounds { get; }

        public Sprite(float width, float height)
        {
            bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
        }
    }
}
