// Stand-in for Unity's Transform (the engine is not on this machine): positions without rotation or scale,
// a child's position being its parent's plus its own.
namespace UnityEngine
{
    public class Transform : Component
    {
        public Transform parent { get; set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion localRotation { get; set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // Only Gizmos take it, and they draw nothing here.
        public Matrix4x4 localToWorldMatrix => new Matrix4x4();
    }
}
