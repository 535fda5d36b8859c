// Stand-in for the Android activity that the game reaches through AndroidJavaClass and
// AndroidJavaObject (UnityEngine): Call logs the method and its arguments and answers nothing, so no
// ad is shown, nothing is paid and no callback comes by itself. The callbacks are sent by the host
// (GameObject.SendMessage), as UnitySendMessage would.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string _className;
        internal AndroidJavaObject(string className) { _className = className; }
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(_className + "." + fieldName);
        public void Call(string methodName, params object[] args) =>
            Debug.Log($"[Android] {methodName}({string.Join(", ", args)})");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
