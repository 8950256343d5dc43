// Stand-in for UnityEngine (the Android Java bridge: no JVM here; calls do nothing and return defaults, object-typed results are blank objects so call chains stay quiet): written from the callers in src/.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        internal AndroidJavaObject() { }

        static T Default<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
            if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass(name);
            if (typeof(T) == typeof(string)) return (T)(object)null;
            return default;
        }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => Default<T>(methodName);
        public T Get<T>(string fieldName) => Default<T>(fieldName);
        public T GetStatic<T>(string fieldName) => Default<T>(fieldName);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidJNI
    {
        public static int AttachCurrentThread() => 0;
        public static int DetachCurrentThread() => 0;
    }
}
