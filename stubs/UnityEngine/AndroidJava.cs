// Stand-in for Unity's Android bridge (UnityEngine.dll: AndroidJavaClass/AndroidJavaObject) and for the
// phone behind it: the game's plugin answers CallNetworkConnection with "isNetwork" (Settings.Network),
// tells a push launch once (Settings.OpenedFromPush: "isPush" "1"), passes purchases to Billing, and
// logs what every other call would open. Answers go by SendMessage to the object named "UnityToAndroid".
using System;
using UnityEngine.Host;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string m_className;
        static GameObject s_pushTold;    // the receiver that got the push message (one per run)

        public AndroidJavaObject(string className, params object[] args) { m_className = className; }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(m_className + "." + fieldName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            GameObject receiver = GameObject.Find("UnityToAndroid");
            if (Settings.OpenedFromPush && receiver != null && !ReferenceEquals(s_pushTold, receiver))
            {
                s_pushTold = receiver;
                receiver.SendMessage("isPush", "1", SendMessageOptions.DontRequireReceiver);
            }
            if (methodName == "CallNetworkConnection")
            {
                if (receiver != null) receiver.SendMessage("isNetwork", Settings.Network ? "1" : "0", SendMessageOptions.DontRequireReceiver);
                return;
            }
            if (Billing.Call(methodName, args)) return;
            string line = "[phone] " + methodName;
            foreach (object a in args)
                if (!(a is AndroidJavaObject)) line += " " + a;
            Debug.Log(line);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
