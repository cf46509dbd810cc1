// Stand-in for Unity's LineRenderer (the engine is not on this machine): it holds its points and widths and
// draws nothing.
namespace UnityEngine
{
    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];

        public float startWidth { get; set; }
        public float endWidth { get; set; }
        public int positionCount => positions.Length;

        public void SetPositions(Vector3[] positions) => this.positions = (Vector3[])positions.Clone();
    }
}
