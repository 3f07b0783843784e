// Stand-in for the Unity engine's Android bridge (AndroidJavaObject, AndroidJavaClass). No Java VM
// runs here: objects are placeholders, and a static's value is its type's default unless a
// caller sets it with SetStatic.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, object> statics = new Dictionary<string, object>();
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Dispose() { }

        public void Call(string methodName, params object[] args) { }

        public void SetStatic<T>(string name, T value) { statics[className + "." + name] = value; }

        public T GetStatic<T>(string fieldName) { return Static<T>(fieldName); }

        public T CallStatic<T>(string methodName, params object[] args) { return Static<T>(methodName); }

        T Static<T>(string name)
        {
            if (statics.TryGetValue(className + "." + name, out object value))
                return (T)value;
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(className + "." + name);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
