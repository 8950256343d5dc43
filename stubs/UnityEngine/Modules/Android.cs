// Stand-in for UnityEngine (the Android Java bridge: no JVM here; calls do nothing and return defaults, object-typed results are blank objects so call chains stay quiet): written from the callers in src/.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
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
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => Default<T>(methodName);
        public T Get<T>(string fieldName) => Default<T>(fieldName);
        public void Set<T>(string fieldName, T val) { }
        public T GetStatic<T>(string fieldName) => Default<T>(fieldName);
        public void SetStatic<T>(string fieldName, T val) { }
        public IntPtr GetRawObject() => IntPtr.Zero;
        public IntPtr GetRawClass() => IntPtr.Zero;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterfaceName;
        public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }
        public virtual AndroidJavaObject Invoke(string methodName, object[] args) => null;
        public virtual AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs) => null;
    }

    public delegate void AndroidJavaRunnable();

    public static class AndroidJNI
    {
        public static int AttachCurrentThread() => 0;
        public static int DetachCurrentThread() => 0;
        public static IntPtr FindClass(string name) => IntPtr.Zero;
        public static int GetVersion() => 0;
        public static IntPtr ExceptionOccurred() => IntPtr.Zero;
        public static void ExceptionClear() { }
    }

    public static class AndroidJNIHelper
    {
        public static bool debug;
    }
}
