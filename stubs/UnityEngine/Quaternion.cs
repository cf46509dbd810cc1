// Stand-in for Unity's Quaternion (the engine is not on this machine): it keeps the Euler angles it is made from.
namespace UnityEngine
{
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }
}
