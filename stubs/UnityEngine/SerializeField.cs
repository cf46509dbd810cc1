// Stand-in for Unity's SerializeField attribute (the engine is not on this machine): Engine sets and reads
// the fields that carry it as a scene does.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
