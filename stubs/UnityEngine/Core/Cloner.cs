// Part of the engine stand-in: what Object.Instantiate copies. The whole GameObject tree, every
// component with all its fields (private ones and those of base classes too); a reference that
// points inside the copied tree points to the copy. Arrays, lists, dictionaries and [Serializable]
// classes are copied, other references are shared. The copy is active when the original is.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly HashSet<string> EngineFields = new HashSet<string>
        {
            "Owner", "Awoken", "Started", "EnabledState", "IsDestroyed", "Children", "_parent",
        };

        internal static Object Clone(Object original)
        {
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject copy = Engine.Silently(() => CopyTree(source, null, map, pairs));
            copy.name = source.name + "(Clone)";
            foreach (var (from, to) in pairs)
            {
                CopyFields(from, to, map);
            }
            if (!Engine.Building && copy.activeInHierarchy)
            {
                Engine.HierarchyActivationChanged(copy, true);
            }
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            if (!source.activeSelf)
            {
                copy.SetActive(false);
            }
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            if (parent != null)
            {
                copy.transform.parent = parent;
                copy.transform.localPosition = source.transform.localPosition;
            }
            foreach (Component c in source.Components)
            {
                if (c is Transform || c.IsDestroyed)
                {
                    continue;
                }
                // The copy is made without running its constructor or field initializers, which
                // Unity does run for a new component, so every field of the copy takes its value
                // from CopyFields.
                Component made = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                made.Owner = copy;
                copy.Components.Add(made);
                map[c] = made;
                pairs.Add((c, made));
            }
            foreach (Transform child in source.transform)
            {
                CopyTree(child.gameObject, copy.transform, map, pairs);
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (t.Assembly == typeof(Object).Assembly && EngineFields.Contains(f.Name))
                    {
                        continue;
                    }
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (value is Delegate)
            {
                // A delegate field comes out null in the copy; Unity does not copy delegates
                // either, but leaves such a field at whatever the new component's initializer set.
                return null;
            }
            if (map.TryGetValue(value, out object mapped))
            {
                return mapped;
            }
            if (value is Object)
            {
                return value;
            }
            Type type = value.GetType();
            if (type.IsValueType)
            {
                return value;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                map[value] = copy;
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
            {
                object copy = Activator.CreateInstance(type);
                map[value] = copy;
                if (value is IDictionary dictionary)
                {
                    foreach (DictionaryEntry entry in dictionary)
                    {
                        ((IDictionary)copy)[entry.Key] = CopyValue(entry.Value, map);
                    }
                }
                else
                {
                    foreach (object item in (IList)value)
                    {
                        ((IList)copy).Add(CopyValue(item, map));
                    }
                }
                return copy;
            }
            if (type.IsSerializable && type.Assembly != typeof(object).Assembly)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
