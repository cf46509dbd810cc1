// Stand-in for Unity's UnityEngine.Object (the engine is not on this machine): a name, and false in a test for null.
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static implicit operator bool(Object obj) => obj is not null;
    }
}
