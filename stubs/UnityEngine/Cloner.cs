// Part of the Unity engine stand-in: what Unity serializes, and Instantiate's copy of it. A clone
// gets the serialized fields of the original; references to objects inside the cloned hierarchy are
// re-pointed to their copies, others stay as they are.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags InstanceFields =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized].</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    if (engineType)
                    {
                        // The engine's own components keep their whole state; the base classes' links are set anew.
                        if (t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour)
                            && t != typeof(Transform) && t != typeof(GameObject))
                        {
                            yield return f;
                        }
                    }
                    else if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                             && IsSerializable(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        internal static bool IsSerializable(Type type)
        {
            // Nested and multi-dimensional arrays and lists pass this test here, but Unity
            // serializes neither.
            if (type.IsArray)
            {
                return IsSerializable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(type.GetGenericArguments()[0]);
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                   || (type.IsDefined(typeof(SerializableAttribute)) && !type.IsAbstract && !type.IsGenericTypeDefinition
                       && !typeof(Delegate).IsAssignableFrom(type));
        }

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, (Vector3, Quaternion)? placement)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<object, object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject source = original is Component component ? component.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>();
            var created = new List<(Component from, Component to)>();
            GameObject root = CreateTree(source, map, created);
            foreach (var (from, to) in created)
            {
                CopyFields(from, to, map);
            }
            root.name = source.name + "(Clone)";
            root.transform.localScale = source.transform.localScale;
            if (placement.HasValue)
            {
                root.transform.position = placement.Value.Item1;
                root.transform.rotation = placement.Value.Item2;
            }
            else
            {
                root.transform.localPosition = source.transform.localPosition;
                root.transform.localRotation = source.transform.localRotation;
            }
            if (parent != null)
            {
                root.transform.SetParent(parent, worldPositionStays);
            }
            root.isAsset = false;
            PlayerLoop.Activate(root);
            return (Object)map[original];
        }

        private static GameObject CreateTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> created)
        {
            var go = new GameObject(source.name) { layer = source.layer, tag = source.tag, isAsset = true };
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Skip(1))
            {
                var copy = go.AddComponent(c.GetType());
                map[c] = copy;
                created.Add((c, copy));
            }
            foreach (var child in source.transform.children)
            {
                GameObject childCopy = CreateTree(child.gameObject, map, created);
                childCopy.transform.SetParent(go.transform, false);
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
                childCopy.transform.localScale = child.localScale;
                childCopy.isAsset = false;
            }
            return go;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabled = b.enabled;
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                case string _:
                    return value;
                case Object obj:
                    return map.TryGetValue(obj, out object mapped) ? mapped : obj;
                case Array array:
                    var arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                    }
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        listCopy.Add(CopyValue(item, map));
                    }
                    return listCopy;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || !type.IsDefined(typeof(SerializableAttribute)))
            {
                return value;
            }
            object copy = type.IsValueType ? value : RuntimeHelpers.GetUninitializedObject(type);
            if (!type.IsValueType && type.GetConstructor(Type.EmptyTypes) != null)
            {
                copy = Activator.CreateInstance(type);
            }
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
