// Stands in for UnityEngine.Resources and prefab deserialization: reads Resources/<path>.json views (format in README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (typeof(T) == typeof(TextAsset))
            {
                // A text asset is read fresh on each call from the .json file, and a missing file
                // throws, whereas Unity's Resources.Load returns null for an asset that is not
                // found.
                return (T)(Object)new TextAsset(File.ReadAllText(file));
            }
            if (!prefabs.TryGetValue(path, out var prefab))
            {
                prefab = File.Exists(file) ? new View(path).Build(JObject.Parse(File.ReadAllText(file))) : null;
                prefabs[path] = prefab;
            }
            return prefab as T;
        }

        internal static void ClearCache()
        {
            prefabs.Clear();
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var found))
            {
                return found;
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try
                {
                    all = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    all = e.Types;
                }
                foreach (var t in all)
                {
                    if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t))
                    {
                        return types[name] = t;
                    }
                }
            }
            return null;
        }

        private class View
        {
            private readonly string path;
            private GameObject root;
            private readonly Queue<(Component, JObject)> pending = new Queue<(Component, JObject)>();
            private readonly List<Action> refs = new List<Action>();
            private readonly HashSet<(Component, string)> given = new HashSet<(Component, string)>();

            public View(string path)
            {
                this.path = path;
            }

            public GameObject Build(JObject spec)
            {
                root = BuildObject(spec, null, Path.GetFileName(path));
                while (pending.Count > 0)
                {
                    var (c, values) = pending.Dequeue();
                    Fill(c, values);
                }
                foreach (var r in refs)
                {
                    r();
                }
                return root;
            }

            private GameObject BuildObject(JObject spec, GameObject parent, string defaultName)
            {
                // Every object is built with a RectTransform, unlike Unity prefabs, where objects
                // that are not UI elements carry a plain Transform.
                var go = new GameObject((string)spec["name"] ?? defaultName, typeof(RectTransform), false);
                go.m_Active = (bool?)spec["active"] ?? true;
                if (!(parent is null))
                {
                    go.transform.m_Parent = parent.transform;
                    parent.transform.m_Children.Add(go.transform);
                }
                var fields = spec["fields"] as JObject;
                pending.Enqueue((go.transform, fields?["RectTransform"] as JObject));
                foreach (var token in spec["components"] ?? new JArray())
                {
                    string typeName = (string)token;
                    if (typeName == "RectTransform")
                    {
                        continue;
                    }
                    var type = FindType(typeName);
                    pending.Enqueue((go.AddComponentRaw(type), fields?[typeName] as JObject));
                }
                foreach (var child in spec["children"] ?? new JArray())
                {
                    BuildObject((JObject)child, go, "GameObject");
                }
                return go;
            }

            private GameObject Child(GameObject parent, string name)
            {
                var t = parent.transform.m_Children.Find(c => c.m_GameObject.m_Name == name);
                return t is null ? BuildObject(new JObject(), parent, name) : t.m_GameObject;
            }

            private Object Pick(GameObject go, Type type)
            {
                if (type == typeof(GameObject))
                {
                    return go;
                }
                if (typeof(Transform).IsAssignableFrom(type))
                {
                    return go.transform;
                }
                var c = go.GetComponent(type);
                if (c is null)
                {
                    c = go.AddComponentRaw(type);
                    pending.Enqueue((c, null));
                }
                return c;
            }

            private static bool IsObjectType(Type t)
            {
                return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
            }

            private static Type ElementType(Type t)
            {
                if (t.IsArray)
                {
                    return t.GetElementType();
                }
                return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            }

            private static object MakeList(Type listType, List<Object> items)
            {
                var array = Array.CreateInstance(ElementType(listType), items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(items[i], i);
                }
                return listType.IsArray ? array : Activator.CreateInstance(listType, array);
            }

            private static MemberInfo FindMember(Type type, string name)
            {
                foreach (var f in PlayerLoop.SerializedFields(type))
                {
                    if (f.Name == name)
                    {
                        return f;
                    }
                }
                return type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            }

            private static void Set(Component c, MemberInfo m, object value)
            {
                (m as FieldInfo)?.SetValue(c, value);
                (m as PropertyInfo)?.SetValue(c, value);
            }

            private void Fill(Component c, JObject values)
            {
                var type = c.GetType();
                if (values != null)
                {
                    foreach (var prop in values.Properties())
                    {
                        var m = FindMember(type, prop.Name);
                        given.Add((c, prop.Name));
                        Apply(c, m, prop.Value);
                    }
                }
                foreach (var f in PlayerLoop.SerializedFields(type))
                {
                    if (given.Contains((c, f.Name)) || f.GetValue(c) != null || f.DeclaringType.Namespace != null && f.DeclaringType.Namespace.StartsWith("UnityEngine"))
                    {
                        continue;
                    }
                    if (IsObjectType(f.FieldType))
                    {
                        // A reference field left unset gets a new child object named after the
                        // field, holding the component the field needs, unlike Unity, where an
                        // unassigned reference stays null.
                        f.SetValue(c, Pick(Child(c.gameObject, f.Name), f.FieldType));
                    }
                    else if (ElementType(f.FieldType) != null && IsObjectType(ElementType(f.FieldType)))
                    {
                        f.SetValue(c, MakeList(f.FieldType, new List<Object>()));
                    }
                }
            }

            private void Apply(Component c, MemberInfo m, JToken value)
            {
                var type = m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
                var elementType = ElementType(type);
                if (IsObjectType(type) && value.Type == JTokenType.String && ((string)value).StartsWith("@"))
                {
                    string target = ((string)value).Substring(1);
                    refs.Add(() =>
                    {
                        var t = target == "" ? root.transform : root.transform.Find(target);
                        var picked = type == typeof(GameObject) ? t.m_GameObject : typeof(Transform).IsAssignableFrom(type) ? t : (Object)t.m_GameObject.GetComponent(type);
                        Set(c, m, picked);
                    });
                }
                else if (IsObjectType(type) && value is JObject spec)
                {
                    var child = BuildObject(spec, c.gameObject, m.Name);
                    var picked = Pick(child, type);
                    Set(c, m, picked);
                }
                else if (elementType != null && IsObjectType(elementType) && value.Type == JTokenType.Integer)
                {
                    var items = new List<Object>();
                    for (int i = 0; i < (int)value; i++)
                    {
                        items.Add(Pick(Child(c.gameObject, m.Name + "[" + i + "]"), elementType));
                    }
                    Set(c, m, MakeList(type, items));
                }
                else
                {
                    Set(c, m, value.ToObject(type));
                }
            }
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }
}
