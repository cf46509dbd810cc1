// Stand-in for Unity's Matrix4x4 (the engine is not on this machine): it holds nothing, since only Gizmos,
// which draw nothing here, take one.
namespace UnityEngine
{
    public struct Matrix4x4
    {
    }
}
