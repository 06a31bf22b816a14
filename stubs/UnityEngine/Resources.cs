// Stand-in for UnityEngine.Resources (Unity engine): loads the assets of src/Resources, copied beside
// the build as JSON. A ScriptableObject's file is {"type": name, "fields": {...}}; a prefab's is
// {"name", "components": [{"type", "fields"}], "children": [...]}. A field that holds an asset names
// its path; a field that holds a part of the same prefab names it as "#path/in/prefab" ("#" alone is
// the root) and, for a component, "#path:Type"; an AudioClip field names a blank placeholder clip. An
// object may give its "layer" (number or name) and "tag". A prefab variant is {"base": prefab path,
// "types": {component type: its subclass}}. Each asset is loaded once, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Reads an asset's JSON file; a variant first swaps type names in its base prefab's text. Then
    /// it either builds a GameObject tree or creates a ScriptableObject, which gets its fields set
    /// and is sent Awake and OnEnable. When building a tree, components are added first and their
    /// fields are set only once the whole tree exists, so "#" references can reach parts built
    /// later. The result is cached by path.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            // An AudioClip is made anew as a blank clip on each call and is never cached, where
            // Unity returns the one loaded clip for a path.
            Object asset = typeof(T) == typeof(AudioClip) ? Reference(path, typeof(AudioClip), null) : Load(path);
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)))
            {
                return go.GetComponent<T>();
            }
            return asset as T;
        }

        private static Object Load(string path)
        {
            if (_loaded.TryGetValue(path, out Object cached) && cached != null)
            {
                return cached;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            string text = File.ReadAllText(file);
            using (JsonDocument variant = JsonDocument.Parse(text))
            {
                if (variant.RootElement.TryGetProperty("base", out JsonElement basePrefab))
                {
                    // A prefab variant: its base prefab with some component types replaced by subclasses.
                    text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", basePrefab.GetString() + ".json"));
                    foreach (JsonProperty replaced in variant.RootElement.GetProperty("types").EnumerateObject())
                    {
                        text = text.Replace("\"" + replaced.Name + "\"", "\"" + replaced.Value.GetString() + "\"")
                            .Replace(":" + replaced.Name + "\"", ":" + replaced.Value.GetString() + "\"");
                    }
                }
            }
            using JsonDocument document = JsonDocument.Parse(text);
            JsonElement json = document.RootElement;
            Object asset;
            if (json.TryGetProperty("components", out _) || json.TryGetProperty("children", out _))
            {
                var root = new GameObject(Path.GetFileName(path)) { isAsset = true };
                var pending = new List<(object, JsonElement)>();
                BuildObject(root, json, pending);
                foreach (var (target, fields) in pending)
                {
                    SetFields(target, fields, root);
                }
                asset = root;
            }
            else
            {
                var so = (ScriptableObject)Activator.CreateInstance(FindType(json.GetProperty("type").GetString()), true);
                so.name = Path.GetFileName(path);
                if (json.TryGetProperty("fields", out JsonElement fields))
                {
                    SetFields(so, fields, null);
                }
                PlayerLoop.Send(so, "Awake");
                PlayerLoop.Send(so, "OnEnable");
                asset = so;
            }
            _loaded[path] = asset;
            return asset;
        }

        private static Type FindType(string name) =>
            typeof(Resources).Assembly.GetTypes().FirstOrDefault(t => t.FullName == name)
            ?? typeof(Resources).Assembly.GetTypes().First(t => t.Name == name);

        private static void BuildObject(GameObject go, JsonElement json, List<(object, JsonElement)> pending)
        {
            if (json.TryGetProperty("name", out JsonElement name))
            {
                go.name = name.GetString();
            }
            if (json.TryGetProperty("layer", out JsonElement layer))
            {
                go.layer = layer.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(layer.GetString()) : layer.GetInt32();
            }
            if (json.TryGetProperty("tag", out JsonElement tag))
            {
                go.tag = tag.GetString();
            }
            if (json.TryGetProperty("active", out JsonElement active))
            {
                go.SetActive(active.GetBoolean());
            }
            if (json.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement c in components.EnumerateArray())
                {
                    Type type = FindType(c.GetProperty("type").GetString());
                    Component component = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                    if (c.TryGetProperty("fields", out JsonElement fields))
                    {
                        pending.Add((component, fields));
                    }
                }
            }
            if (json.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray())
                {
                    var childObject = new GameObject();
                    childObject.transform.SetParent(go.transform, false);
                    BuildObject(childObject, child, pending);
                }
            }
        }

        private static void SetFields(object target, JsonElement fields, GameObject prefabRoot)
        {
            foreach (JsonProperty property in fields.EnumerateObject())
            {
                // A serialized field, or else a property (an engine component's, such as a
                // transform's localPosition or a collider's radius).
                var field = Cloner.SerializedFields(target.GetType()).FirstOrDefault(f => f.Name == property.Name);
                if (field != null)
                {
                    field.SetValue(target, Convert(property.Value, field.FieldType, prefabRoot));
                    continue;
                }
                var setter = target.GetType().GetProperty(property.Name);
                setter.SetValue(target, Convert(property.Value, setter.PropertyType, prefabRoot));
            }
        }

        private static object Convert(JsonElement value, Type type, GameObject prefabRoot)
        {
            if (value.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (type == typeof(string))
            {
                return value.GetString();
            }
            if (type.IsEnum)
            {
                return value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString()) : Enum.ToObject(type, value.GetInt32());
            }
            if (type.IsPrimitive)
            {
                return type == typeof(bool) ? value.GetBoolean() : System.Convert.ChangeType(value.GetDouble(), type);
            }
            if (typeof(Object).IsAssignableFrom(type) && value.ValueKind == JsonValueKind.String)
            {
                return Reference(value.GetString(), type, prefabRoot);
            }
            if (value.ValueKind == JsonValueKind.Number)
            {
                // A value type that converts from a number, such as an obscured int.
                var implicitFrom = type.GetMethods().First(m => m.Name == "op_Implicit" && m.ReturnType == type
                                                                && m.GetParameters()[0].ParameterType.IsPrimitive);
                Type from = implicitFrom.GetParameters()[0].ParameterType;
                return implicitFrom.Invoke(null, new[] { System.Convert.ChangeType(value.GetDouble(), from) });
            }
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = value.EnumerateArray().Select(v => Convert(v, element, prefabRoot)).ToList();
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                    {
                        array.SetValue(items[i], i);
                    }
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                items.ForEach(item => list.Add(item));
                return list;
            }
            // A serializable class or struct (Vector3, Color...), or an asset kept inside this one
            // (a Mesh): its fields, or else properties, by name.
            object result = Activator.CreateInstance(type, true);
            foreach (JsonProperty property in value.EnumerateObject())
            {
                const System.Reflection.BindingFlags members = System.Reflection.BindingFlags.Instance
                    | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
                var field = type.GetField(property.Name, members);
                if (field != null)
                {
                    field.SetValue(result, Convert(property.Value, field.FieldType, prefabRoot));
                    continue;
                }
                var setter = type.GetProperty(property.Name, members);
                setter.SetValue(result, Convert(property.Value, setter.PropertyType, prefabRoot));
            }
            return result;
        }

        private static Object Reference(string path, Type type, GameObject prefabRoot)
        {
            if (!path.StartsWith("#"))
            {
                // Sound has no file here: a clip is a blank placeholder of that name.
                Object asset = type == typeof(AudioClip) ? AudioClip.Create(path, 44100, 1, 44100, false) : Load(path);
                return asset is GameObject go && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : asset;
            }
            string[] parts = path.Substring(1).Split(':');
            Transform part = parts[0].Length == 0 ? prefabRoot.transform : prefabRoot.transform.Find(parts[0]);
            if (type == typeof(GameObject))
            {
                return part.gameObject;
            }
            return parts.Length > 1 ? part.gameObject.GetComponent(FindType(parts[1])) : part.gameObject.GetComponent(type);
        }
    }
}
