// Stand-in for the Unity engine's player loop: the part the host drives. A scene is built first
// with no messages; then every active object's behaviours get Awake and, if enabled, OnEnable.
// A frame runs Start where it is due, Update on every enabled behaviour of an active object, then
// the coroutines; a requested scene load takes effect at the end of the frame. Messages are found
// by name, private ones too. A script's exception is printed and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Runtime
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public int frame;
        }

        /// <summary>The build scenes in order, and who builds one by name: the host.</summary>
        public static string[] SceneNames = new string[0];
        public static Action<string> BuildScene;
        public static int SceneIndex { get; private set; }
        public static bool QuitRequested;
        public static int Errors;
        private static double clock;

        private static int frame, pendingLoad = -1;
        private static bool building;
        private static readonly List<GameObject> all = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static GameObject[] Objects => all.ToArray();

        /// <summary>Destroys every object, kept ones too, and sets time and player prefs back.</summary>
        public static void Reset()
        {
            foreach (var go in all) go.destroyed = true;
            all.Clear();
            routines.Clear();
            clock = 0;
            frame = 0;
            pendingLoad = -1;
            Time.timeScale = 1f;
            PlayerPrefs.DeleteAll();
            QuitRequested = false;
            Errors = 0;
        }

        public static void Load(int index)
        {
            foreach (var go in all.Where(o => !o.transform.Root.gameObject.kept).ToArray())
                Destroy(go);
            routines.RemoveAll(r => r.owner.Dead);
            var kept = all.ToArray();
            SceneIndex = index;
            Console.WriteLine("scene: " + SceneNames[index]);
            building = true;
            try { BuildScene(SceneNames[index]); }
            finally { building = false; }
            foreach (var go in all.Except(kept).Where(o => o.transform.parent == null).ToArray())
                Activated(go, true);
            foreach (var go in kept.Where(o => o.activeInHierarchy))
                foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                    Send(b, "OnLevelWasLoaded", index);
            RunStarts();
        }

        public static void Frame()
        {
            // Every frame lasts a fixed 1/60 second times timeScale, unlike Unity, which measures
            // the real time the frame took.
            Time.deltaTime = Time.timeScale / 60f;
            clock += Time.deltaTime;
            frame++;
            RunStarts();
            foreach (var b in Behaviours())
                if (b.live && b.started && !b.Dead) Send(b, "Update", null);
            // A routine ends only when it finishes, throws or its object is destroyed; unlike
            // Unity, deactivating its object does not stop it.
            foreach (var r in routines.ToArray())
                if (r.owner.Dead || (frame > r.frame && clock >= r.until - 1e-6 && !Step(r)))
                    routines.Remove(r);
            RunStarts();
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                Load(index);
            }
        }

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= SceneNames.Length) Console.WriteLine("error: no such scene in the build");
            else pendingLoad = index;
        }

        internal static void Register(GameObject go) => all.Add(go);

        /// <summary>
        /// Sends no OnDisable or OnDestroy to the behaviours it removes, unlike Unity, which calls
        /// both on a destroyed object.
        /// </summary>
        internal static void Destroy(GameObject go)
        {
            go.destroyed = true;
            all.Remove(go);
            for (int i = 0; i < go.transform.childCount; i++) Destroy(go.transform.GetChild(i).gameObject);
        }

        internal static GameObject Find(string name) => all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal static T FindObjectOfType<T>() where T : Component =>
            all.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

        private static MonoBehaviour[] Behaviours() => all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        private static void RunStarts()
        {
            foreach (var b in Behaviours())
                if (b.live && !b.started && !b.Dead)
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
        }

        /// <summary>Sends Awake, OnEnable or OnDisable down from an object whose active state changed.</summary>
        internal static void Activated(GameObject go, bool on)
        {
            if (building || go.activeInHierarchy != on) return;
            foreach (var b in go.components.OfType<Behaviour>().ToArray())
            {
                if (on && !b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake", null);
                }
                Refresh(b);
            }
            for (int i = 0; i < go.transform.childCount; i++)
                if (go.transform.GetChild(i).gameObject.activeSelf) Activated(go.transform.GetChild(i).gameObject, on);
        }

        internal static void Added(Behaviour b)
        {
            if (building || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Send(b, "Awake", null);
            Refresh(b);
        }

        internal static void Refresh(Behaviour b)
        {
            bool live = b.awoken && b.isActiveAndEnabled;
            if (live == b.live) return;
            b.live = live;
            Send(b, live ? "OnEnable" : "OnDisable", null);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls the named message on a behaviour if it has one.</summary>
        public static void Send(Behaviour b, string name, object arg)
        {
            var m = FindMethod(b.GetType(), name);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(b.GetType().Name + "." + name, e.InnerException); }
        }

        private static void Report(string where, Exception e)
        {
            Errors++;
            Console.WriteLine($"error: {where}: {e.GetType().Name}: {e.Message}");
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        private static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Report(r.owner.GetType().Name + " routine", e);
                return false;
            }
            r.until = clock + ((r.body.Current as WaitForSeconds)?.seconds ?? 0f);
            r.frame = frame;
            return true;
        }
    }
}
