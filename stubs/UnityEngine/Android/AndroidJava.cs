// Stand-in for the Unity engine's bridge to Java on Android. There is no Java VM here, so every Java class is
// missing: making a Java object or class throws AndroidJavaException, as a device without the class would, and
// the callers' own fallbacks run.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public sealed class AndroidJavaException : Exception
    {
        internal AndroidJavaException(string message) : base(message)
        {
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public void Call(string methodName, params object[] args) => throw Missing(methodName);

        public ReturnType Call<ReturnType>(string methodName, params object[] args) => throw Missing(methodName);

        public FieldType Get<FieldType>(string fieldName) => throw Missing(fieldName);

        public FieldType GetStatic<FieldType>(string fieldName) => throw Missing(fieldName);

        private static AndroidJavaException Missing(string member) =>
            new AndroidJavaException("java.lang.NoSuchMethodError: " + member);

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    // A C# object standing for a Java interface; with no Java side here, nothing calls it.
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }
    }
}
