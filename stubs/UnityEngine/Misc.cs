// Stand-in for Unity's engine (UnityEngine.dll): Debug, ScriptableObject, the 3D colliders and Physics queries.
using System;
using UnityEngine.Host;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Engine.Log("[error] " + message); }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        // 3D colliders here have no shape, so a ray meets none.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) { return new RaycastHit[0]; }
    }
}
