// Stand-in for the Unity engine types that the plug-in uses; not the engine.
namespace UnityEngine
{
    public class MonoBehaviour { }

    public struct Vector3
    {
        public float x, y, z;
        public override string ToString() => $"({x}, {y}, {z})";
    }
}
