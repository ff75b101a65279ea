// Stand-in for the Unity engine: finds a behaviour's message methods (Awake, Update, ...) by name, public or
// private, and calls them, logging what they throw as the engine does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                           BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache =
            new Dictionary<(Type, string, int), MethodInfo>();

        // The method named `name` taking `argCount` arguments, searched up to (not into) MonoBehaviour.
        public static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            lock (s_Cache) {
                if (s_Cache.TryGetValue(key, out var cached))
                    return cached;
                MethodInfo found = null;
                for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                    foreach (var m in t.GetMethods(Flags))
                        if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition) {
                            found = m;
                            break;
                        }
                s_Cache[key] = found;
                return found;
            }
        }

        // Calls the message; returns what it returned (an IEnumerator for coroutine messages), or null.
        public static object Call(MonoBehaviour target, string name, params object[] args)
        {
            var method = Find(target.GetType(), name, args.Length);
            if (method == null)
                return null;
            return Invoke(target, method, args);
        }

        private static object Invoke(MonoBehaviour target, MethodInfo method, object[] args)
        {
            try {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException ?? e, target);
                return null;
            }
        }
    }
}
