// Part of the engine stand-in: Unity's messages. A message is found by name on the most derived
// class that declares it, whatever its access, and an IEnumerator result starts a coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly Dictionary<(Type, string, Type, bool), MethodInfo> Cache = new Dictionary<(Type, string, Type, bool), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, object arg, bool hasArg)
        {
            Type argType = arg == null ? null : arg.GetType();
            var key = (type, name, argType, hasArg);
            if (Cache.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                MethodInfo withArg = null;
                MethodInfo withoutArg = null;
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0)
                    {
                        withoutArg = m;
                    }
                    else if (ps.Length == 1 && hasArg && Accepts(ps[0].ParameterType, arg))
                    {
                        withArg = m;
                    }
                }
                found = withArg ?? withoutArg;
                if (found != null)
                {
                    break;
                }
            }
            Cache[key] = found;
            return found;
        }

        private static bool Accepts(Type parameter, object arg)
        {
            if (arg == null)
            {
                return !parameter.IsValueType;
            }
            return parameter.IsInstanceOfType(arg);
        }

        internal static bool Has(Type type, string name)
        {
            return Find(type, name, null, false) != null;
        }

        /// <summary>Calls the method and returns its result (null when there is none or it throws).</summary>
        internal static object Invoke(Component target, string name, object arg, bool hasArg)
        {
            MethodInfo m = Find(target.GetType(), name, arg, hasArg);
            if (m == null)
            {
                return null;
            }
            return InvokeMethod(m, target, arg);
        }

        private static object InvokeMethod(MethodInfo m, Component target, object arg)
        {
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
                return null;
            }
        }

        /// <summary>Calls the method; an IEnumerator result runs as a coroutine of target.</summary>
        internal static bool Call(Component target, string name, object arg, bool hasArg)
        {
            MethodInfo m = Find(target.GetType(), name, arg, hasArg);
            if (m == null)
            {
                return false;
            }
            object result = InvokeMethod(m, target, arg);
            // Any message whose result is an IEnumerator starts a coroutine here, while Unity runs
            // only some, such as Start, that way and reports an error for an IEnumerator Awake or
            // Update.
            if (result is IEnumerator routine && target is MonoBehaviour mb)
            {
                Coroutines.Start(mb, routine, name);
            }
            return true;
        }

        internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in go.Components.ToArray())
            {
                if (c is MonoBehaviour && !c.IsDestroyed && Call(c, name, arg, hasArg))
                {
                    received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }
    }
}
