/*
 * Stand-in for the Unity player's own loop, which Unity runs and the game never sees: the scene's
 * objects, the messages (Awake, Start, Update, OnDestroy, OnApplicationPause) called by name,
 * coroutines, Destroy and scene loads at the frame's end, Instantiate, SendMessage, and the console
 * where logs and Android calls are printed. The player (player/) drives it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int frame;

        /// <summary> Where logs and Android calls are printed </summary>
        public static TextWriter Out = Console.Out;

        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
        }

        /// <summary> Forgets every object and setting, then builds the first scene </summary>
        public static void Start(string scene)
        {
            foreach (var o in objects.ToList()) DestroyNow(o);
            objects.Clear();
            toDestroy.Clear();
            routines.Clear();
            PlayerPrefs.Load();
            Random.Seed();
            frame = 0;
            SceneManager.Build(scene);
        }

        /// <summary> Runs the builder with no Awake, then wakes every active object </summary>
        internal static void Build(Action builder)
        {
            building = true;
            try
            {
                builder();
            }
            finally
            {
                building = false;
            }
            foreach (var c in objects.ToList().SelectMany(o => o.components.ToList())) Awake(c);
        }

        /// <summary> Marks a built object and its children as an asset: no messages, not found </summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (var c in go.transform.children) Prefab(c.gameObject);
            return go;
        }

        internal static void Awake(Component c)
        {
            if (building || c.awoken || c.gameObject.prefab || !c.gameObject.activeInHierarchy) return;
            c.awoken = true;
            Call(c, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building || go.prefab || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToList()) Awake(c);
            foreach (var t in go.transform.children.ToList()) AwakeTree(t.gameObject);
        }

        static bool Enabled(Component c)
        {
            return !c.destroyed && (!(c is Behaviour b) || b.enabled) && c.gameObject.activeInHierarchy;
        }

        public static void Frame()
        {
            frame++;
            var live = objects.ToList();
            foreach (var c in live.SelectMany(o => o.components.ToList()))
            {
                if (c.awoken && !c.started && Enabled(c))
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            foreach (var c in live.SelectMany(o => o.components.ToList()))
            {
                if (c.started && Enabled(c)) Call(c, "Update");
            }
            Resume(r => r.body.Current == null || r.body.Current is WWW);
            Input.Clear();
            Resume(r => r.body.Current is WaitForEndOfFrame);
            foreach (var o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            SceneManager.LoadPending();
        }

        public static void Run(float seconds)
        {
            // Unlike Unity, whose frames follow the clock, this turns a wait into a fixed count of
            // frames: seconds divided by Time.deltaTime, rounded to the nearest whole number.
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary> The app going to (true) or coming back from (false) the background </summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var c in objects.ToList().SelectMany(o => o.components.ToList()))
            {
                if (c.awoken && c.gameObject.activeInHierarchy) Call(c, "OnApplicationPause", paused);
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        static bool Call(Component c, string name, params object[] args)
        {
            var m = Method(c.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            try
            {
                if (ps.Length == 0) m.Invoke(c, null);
                else m.Invoke(c, new[] { args.Length > 0 ? Convert(args[0], ps[0].ParameterType) : null });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException)
            {
                Debug.LogException(e);
            }
            return true;
        }

        static object Convert(object value, Type type)
        {
            if (value is string s && type != typeof(string) && type != typeof(object))
            {
                if (type.IsEnum) return Enum.Parse(type, s);
                return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
            }
            return value;
        }

        internal static void SendMessage(GameObject go, string name, bool hasValue, object value)
        {
            bool received = false;
            foreach (var c in go.components.ToList())
            {
                received |= hasValue ? Call(c, name, value) : Call(c, name);
            }
            if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        static bool Step(Routine r)
        {
            r.frame = frame;
            try
            {
                return r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }

        static void Resume(Func<Routine, bool> due)
        {
            foreach (var r in routines.ToList())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (due(r) && (r.frame < frame || r.body.Current is WaitForEndOfFrame))
                {
                    (r.body.Current as WWW)?.Wait();
                    if (!Step(r)) routines.Remove(r);
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is Component c)
            {
                Finish(c);
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            foreach (var t in go.transform.children.ToList()) DestroyNow(t.gameObject);
            foreach (var comp in go.components.ToList()) Finish(comp);
            go.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
        }

        static void Finish(Component c)
        {
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
        }

        /// <summary> Destroys every object that is not kept across loads, then builds the scene </summary>
        internal static void Load(Action builder)
        {
            foreach (var o in objects.ToList())
            {
                if (!o.destroyed && !o.transform.root.gameObject.keep) DestroyNow(o);
            }
            Build(builder);
        }

        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Clone(source, map);
            foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType()) { tag = source.tag, active = source.active };
            map[source] = copy;
            foreach (var c in source.components)
            {
                var cc = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType());
                cc.gameObject = copy;
                CopyFields(c, cc);
                if (!(c is Transform)) copy.components.Add(cc);
                cc.OnCloned();
                map[c] = cc;
            }
            foreach (var t in source.transform.children)
            {
                var child = Clone(t.gameObject, map);
                child.transform.parentTransform = copy.transform;
                copy.transform.children.Add(child.transform);
            }
            return copy;
        }

        /// <summary> The fields Unity copies: all of its own components', and the scripts' public ones </summary>
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private script fields marked SerializeField are not copied here, although
                    // Unity's Instantiate copies them.
                    if ((f.IsPublic || t.Assembly == typeof(Engine).Assembly) && !f.IsInitOnly) yield return f;
                }
            }
        }

        static void CopyFields(Component from, Component to)
        {
            foreach (var f in Fields(from.GetType()))
            {
                // Values are copied as references, so an array or list field stays shared with the
                // original, unlike Unity, which gives a clone its own copy of serialized arrays
                // and lists. Remap makes a new array only when the old one holds cloned objects.
                if (f.Name != nameof(Transform.parentTransform)) f.SetValue(to, f.GetValue(from));
            }
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(c.GetType()))
            {
                var v = f.GetValue(c);
                if (v is Object o && map.TryGetValue(o, out var mapped))
                {
                    f.SetValue(c, mapped);
                }
                else if (v is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
                {
                    var a = (Object[])array.Clone();
                    for (int i = 0; i < a.Length; i++)
                    {
                        if (a[i] != null && map.TryGetValue(a[i], out var m)) a[i] = m;
                    }
                    f.SetValue(c, a);
                }
            }
        }

        internal static void Print(string line)
        {
            Out.WriteLine(line);
            Out.Flush();
        }
    }
}
