// Stand-in for Unity's Gizmos (the engine is not on this machine): there is no editor view, so nothing is drawn.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Matrix4x4 matrix { get; set; }
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
