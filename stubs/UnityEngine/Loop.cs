// Stand-in only, not part of Unity's API: the engine's player loop. It steps frames of a fixed
// length, runs Start, Update, due Invokes, coroutines, LateUpdate, due destroys and a pending
// scene load, and can reset everything for a test. The host builds scenes through SceneBuilder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Every frame here has the same length, FrameLength times timeScale, so 0.02 s at scale 1,
    /// while Unity's deltaTime follows the real time each frame took.
    /// </summary>
    public static class Loop
    {
        public static float FrameLength = 0.02f;
        public static Action<string> SceneBuilder;
        public static List<GameObject> Objects = new List<GameObject>();
        public static List<string> Errors = new List<string>();
        internal static List<(MonoBehaviour target, string method, float at)> Invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<Coroutine> Routines = new List<Coroutine>();
        internal static List<(Object obj, float at)> Destroys = new List<(Object, float)>();
        internal static string PendingScene;
        internal static bool Building;

        public static void Reset()
        {
            Objects.Clear(); Errors.Clear(); Invokes.Clear(); Routines.Clear(); Destroys.Clear();
            PendingScene = null;
            Building = false;
            Time.time = 0; Time.timeScale = 1f; Time.frameCount = 0;
        }

        /// <summary>Builds objects as a scene file would: fields first, then Awake and OnEnable.</summary>
        public static void Build(Action build)
        {
            Building = true;
            try { build(); }
            finally { Building = false; }
            foreach (var go in Objects.ToArray()) if (go.activeInHierarchy) go.Refresh();
        }

        public static GameObject Find(string name)
        {
            return Objects.Find(o => o.name == name && o.activeInHierarchy) ?? Objects.Find(o => o.name == name);
        }

        public static void RunFor(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameLength); i > 0; i--) Step();
        }

        public static void Step()
        {
            Time.deltaTime = FrameLength * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            var live = new List<MonoBehaviour>();
            foreach (var go in Objects.ToArray()) foreach (var c in go.components) if (c is MonoBehaviour m && m.live) live.Add(m);
            foreach (var m in live) if (m.live && !m.started) { m.started = true; Send(m, "Start"); }
            foreach (var m in live) if (m.live && m.started) Send(m, "Update");
            foreach (var call in Invokes.ToArray())
            {
                if (call.at > Time.time) continue;
                Invokes.Remove(call);
                if (call.target) Send(call.target, call.method);
            }
            foreach (var r in Routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) r.done = true;
                else if (Time.frameCount > r.frame && Time.time >= r.until) Advance(r);
            }
            Routines.RemoveAll(r => r.done);
            foreach (var m in live) if (m.live && m.started) Send(m, "LateUpdate");
            foreach (var d in Destroys.ToArray())
            {
                if (d.at > Time.time) continue;
                Destroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (PendingScene != null) LoadNow();
        }

        static void LoadNow()
        {
            string scene = PendingScene;
            PendingScene = null;
            foreach (var go in Objects.ToArray()) if (go.transform.parent is null && !go.kept) DestroyNow(go);
            Invokes.RemoveAll(i => !i.target);
            Routines.RemoveAll(r => !r.owner);
            Destroys.RemoveAll(d => !d.obj);
            Console.WriteLine("[Scene] " + scene);
            Build(() => SceneBuilder?.Invoke(scene));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components) { c.Sleep(); c.destroyed = true; }
                go.transform.parent = null;
                Objects.Remove(go);
            }
            else
            {
                var c = (Component)obj;
                c.Sleep();
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner, routine = routine };
            Routines.Add(r);
            Advance(r);
            return r;
        }

        static void Advance(Coroutine r)
        {
            try
            {
                if (!r.routine.MoveNext()) { r.done = true; return; }
            }
            catch (Exception e) { Report(e); r.done = true; return; }
            r.frame = Time.frameCount;
            // Only WaitForSeconds delays by time here; any other yielded value, a Coroutine or
            // WaitForEndOfFrame included, resumes on the next frame, whereas Unity holds a routine
            // that yields another coroutine until that one ends.
            r.until = Time.time + (r.routine.Current is WaitForSeconds w ? w.seconds : 0f);
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Calls a method by name, private ones too, converting the arguments to its parameter types.</summary>
        public static object Send(object target, string method, params object[] args)
        {
            var key = (target.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out var info))
            {
                for (var t = target.GetType(); t != null && info == null; t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == method && m.GetParameters().Length >= args.Length && Array.TrueForAll(m.GetParameters(), p => p.Position < args.Length || p.HasDefaultValue)) { info = m; break; }
                methods[key] = info;
            }
            if (info == null) return null;
            var ps = info.GetParameters();
            try
            {
                var values = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    values[i] = i >= args.Length ? ps[i].DefaultValue : Convert(args[i], ps[i].ParameterType);
                return info.Invoke(target, values);
            }
            catch (Exception e) { Report(e is TargetInvocationException t ? t.InnerException : e); return null; }
        }

        public static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return Enum.Parse(type, value.ToString());
            if (type == typeof(int) && value is float f) return Mathf.RoundToInt(f);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>An exception thrown by a script is printed and the frame goes on, as in Unity.</summary>
        internal static void Report(Exception e)
        {
            Errors.Add(e.ToString());
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }
    }
}
