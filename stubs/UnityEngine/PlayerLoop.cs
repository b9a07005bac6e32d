// Stands in for Unity's player loop: the scene roots, frames (Start, Update, Invoke, coroutines, LateUpdate, Destroy) and Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<Object> m_DestroyQueue = new List<Object>();
        private static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static List<Action> nextFrame = new List<Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<Type, List<FieldInfo>> serialized = new Dictionary<Type, List<FieldInfo>>();
        private static float time;
        private static int frame;

        private class InvokeCall
        {
            public MonoBehaviour target;
            public MethodInfo method;
            public float due;
        }

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator it;
            public int frame;
        }

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frame++;
            var list = FindAll<MonoBehaviour>().FindAll(mb => mb.enabled);
            foreach (var mb in list)
            {
                if (Live(mb) && !mb.m_Started)
                {
                    mb.m_Started = true;
                    // An IEnumerator Start is invoked but its returned enumerator is dropped, so
                    // none of its body runs, unlike Unity, which runs such a Start as a coroutine.
                    Call(mb, "Start");
                }
            }
            foreach (var mb in list)
            {
                if (Live(mb) && mb.m_Started)
                {
                    Call(mb, "Update");
                }
            }
            var later = nextFrame;
            nextFrame = new List<Action>();
            foreach (var action in later)
            {
                Guard(action);
            }
            foreach (var inv in invokes.ToArray())
            {
                if (inv.due <= time && invokes.Remove(inv) && !inv.target.m_Destroyed)
                {
                    Guard(() => inv.method.Invoke(inv.target, null));
                }
            }
            foreach (var r in routines.ToArray())
            {
                if (r.owner.m_Destroyed || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (r.frame != frame)
                {
                    // Whatever the routine yields is ignored and it resumes on the next frame, so
                    // WaitForSeconds, nested coroutines and other yield instructions do not delay
                    // it as they would in Unity.
                    Step(r);
                }
            }
            foreach (var mb in list)
            {
                if (Live(mb) && mb.m_Started)
                {
                    Call(mb, "LateUpdate");
                }
            }
            foreach (var obj in m_DestroyQueue.ToArray())
            {
                DestroyNow(obj);
            }
            m_DestroyQueue.Clear();
        }

        public static void Reset()
        {
            foreach (var go in Roots)
            {
                MarkDestroyed(go);
            }
            Roots.Clear();
            m_DestroyQueue.Clear();
            invokes.Clear();
            routines.Clear();
            nextFrame.Clear();
            time = 0;
            Time.deltaTime = 0;
            Resources.ClearCache();
            PlayerPrefs.ClearCache();
        }

        internal static void AddRoot(GameObject go)
        {
            go.m_IsRoot = true;
            Roots.Add(go);
            go.AwakeTree();
        }

        internal static void RemoveRoot(GameObject go)
        {
            go.m_IsRoot = false;
            Roots.Remove(go);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<Transform>();
            for (int i = Roots.Count - 1; i >= 0; i--)
            {
                stack.Push(Roots[i].transform);
            }
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (!t.m_GameObject.activeSelf)
                {
                    continue;
                }
                yield return t.m_GameObject;
                for (int i = t.m_Children.Count - 1; i >= 0; i--)
                {
                    stack.Push(t.m_Children[i]);
                }
            }
        }

        internal static List<T> FindAll<T>() where T : Component
        {
            var list = new List<T>();
            foreach (var go in SceneObjects())
            {
                list.AddRange(go.GetComponents<T>());
            }
            return list;
        }

        private static bool Live(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m))
            {
                return m;
            }
            for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            }
            methods[(type, name)] = m;
            return m;
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m != null)
            {
                Guard(() => m.Invoke(mb, null));
            }
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        internal static void NextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float delay)
        {
            var m = FindMethod(mb.GetType(), name);
            invokes.Add(new InvokeCall { target = mb, method = m, due = time + delay });
        }

        internal static void CancelInvokes(MonoBehaviour mb)
        {
            invokes.RemoveAll(inv => inv.target == mb);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator it)
        {
            var r = new Routine { owner = mb, it = it, frame = frame };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        private static void Step(Routine r)
        {
            try
            {
                if (!r.it.MoveNext())
                {
                    routines.Remove(r);
                }
            }
            catch (Exception e)
            {
                routines.Remove(r);
                Debug.LogException(e);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            // Only GameObjects are torn down here; a destroyed Component stays attached and live,
            // unlike Unity, which removes the component at the end of the frame.
            if (obj is GameObject go)
            {
                var t = go.transform;
                if (t.m_Parent is null)
                {
                    RemoveRoot(go);
                }
                else
                {
                    t.m_Parent.m_Children.Remove(t);
                    t.m_Parent = null;
                }
                MarkDestroyed(go);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (var c in go.m_Components)
            {
                c.m_Destroyed = true;
            }
            foreach (var child in go.transform.m_Children)
            {
                MarkDestroyed(child.m_GameObject);
            }
        }

        internal static List<FieldInfo> SerializedFields(Type type)
        {
            if (serialized.TryGetValue(type, out var list))
            {
                return list;
            }
            list = type == typeof(Object) ? new List<FieldInfo>() : new List<FieldInfo>(SerializedFields(type.BaseType));
            foreach (var f in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                {
                    list.Add(f);
                }
            }
            serialized[type] = list;
            return list;
        }

        internal static Object Clone(Object original, Transform parent)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, map);
            copy.m_Name = source.m_Name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component c)
                {
                    foreach (var f in SerializedFields(c.GetType()))
                    {
                        object value = f.GetValue(c);
                        if (!(value is IDictionary))
                        {
                            f.SetValue(pair.Value, CopyValue(value, map));
                        }
                    }
                }
            }
            if (parent is null)
            {
                AddRoot(copy);
            }
            else
            {
                copy.transform.m_Parent = parent;
                parent.m_Children.Add(copy.transform);
                copy.AwakeTree();
            }
            return original is GameObject ? copy : map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.m_Name, source.transform.GetType(), false);
            copy.m_Active = source.m_Active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.m_Components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.AddComponentRaw(c.GetType());
                }
            }
            foreach (var child in source.transform.m_Children)
            {
                var childCopy = CopyTree(child.m_GameObject, map);
                childCopy.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(childCopy.transform);
            }
            return copy;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    result.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return result;
            }
            if (value is IList list)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    result.Add(CopyValue(item, map));
                }
                return result;
            }
            // Any other reference value, such as an instance of a serializable class, is shared
            // between original and copy, unlike Unity's Instantiate, which deep-copies
            // serializable class fields.
            return value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; set; }
    }
}
