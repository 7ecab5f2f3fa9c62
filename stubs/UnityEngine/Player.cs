// Stand-in for the game engine (UnityEngine), not the engine: its frame loop, scene loading, time,
// touch input, saved preferences and application calls. Player does the engine player's part for the
// start: it registers the scenes that the start builds in code, keeps prefabs, sets the touches of the
// next frame, runs frames and begins afresh. ../shared/engine.md says how each part behaves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Player
    {
        public const float Step = 1f / 60;
        public static string PrefsFile = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        // The last address that Application.OpenURL got; nothing is opened.
        public static string OpenedUrl;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static bool makingPrefab;
        internal static int level = -1, pending = -1;
        internal static Touch[] touches = new Touch[0];
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly HashSet<Type> scriptTypes = new HashSet<Type>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();
        static Touch[] next = new Touch[0];
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
        }

        // As a new run of the program: no objects, scenes or script statics, and the saved
        // preferences read again from their file.
        public static void Reset()
        {
            foreach (var g in objects) g.Die();
            objects.Clear(); scripts.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); scenes.Clear(); contacts.Clear();
            foreach (var f in scriptTypes.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            Time.time = 0;
            Time.timeScale = 1;
            level = pending = -1;
            touches = next = new Touch[0];
            OpenedUrl = null;
            PlayerPrefs.Load();
        }

        // A scene's build index is the order of registration.
        public static void Register(string name, Action build) => scenes.Add((name, build));

        // What build makes stays out of every scene and gets no messages; Instantiate copies it.
        public static GameObject Prefab(Func<GameObject> build)
        {
            makingPrefab = true;
            try { return build(); } finally { makingPrefab = false; }
        }

        public static void Launch() => Load(0, false);
        public static void Touch(params Touch[] touches) => next = touches;
        public static void Run(float seconds) { for (int i = Mathf.RoundToInt(seconds / Step); i > 0; i--) Frame(); }
        public static void Quit() => PlayerPrefs.Save();

        public static void Frame()
        {
            frame++;
            touches = next;
            next = new Touch[0];
            // deltaTime is always Step times timeScale, 1/60 s at scale 1, whereas Unity measures
            // it from the real length of each frame.
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            Triggers();
            foreach (var s in scripts.ToArray()) if (Live(s) && !s.started) { s.started = true; Send(s, "Start"); }
            foreach (var s in scripts.ToArray()) if (Live(s) && s.started) Send(s, "Update");
            foreach (var r in routines.ToArray())
                if (!Live(r.owner)) routines.Remove(r);
                else if (r.frame < frame && Time.time >= r.until) { routines.Remove(r); Resume(r); }
            foreach (var i in invokes.ToArray())
                if (!Live(i.owner)) invokes.Remove(i);
                else if (Time.time >= i.time) { invokes.Remove(i); Send(i.owner, i.method); }
            Flush();
            if (pending >= 0)
            {
                int index = pending;
                pending = -1;
                Load(index, true);
            }
        }

        internal static void Made(MonoBehaviour script)
        {
            scripts.Add(script);
            scriptTypes.Add(script.GetType());
        }

        // Awake for the scripts of an object, and its children, that are active and not yet awake.
        internal static void Wake(GameObject g)
        {
            if (g.prefab || !g.activeInHierarchy) return;
            foreach (var s in g.comps.OfType<MonoBehaviour>().ToArray())
                if (!s.awoken && !g.Doomed) { s.awoken = true; Send(s, "Awake"); }
            foreach (var child in g.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static void Resume(Routine r)
        {
            if (!r.body.MoveNext()) return;
            // Any yielded value other than WaitForSeconds, including another routine, resumes on
            // the next frame, whereas Unity waits for a yielded Coroutine to finish.
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            r.frame = frame;
            routines.Add(r);
        }

        internal static void Doom(GameObject g)
        {
            g.doomed = true;
            doomed.Add(g);
        }

        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Clone(original, null, map);
            foreach (var c in map.Values.OfType<Component>().ToArray())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is not null && map.TryGetValue(v, out var mapped)) f.SetValue(c, mapped);
                        else if (v is UnityEventBase e) f.SetValue(c, e.Copy(map));
                    }
            Wake(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(original.name) { tag = original.tag, self = original.self };
            map[original] = g;
            map[original.transform] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localRotation = original.transform.localRotation;
            g.transform.localScale = original.transform.localScale;
            foreach (var c in original.comps.Skip(1)) map[c] = g.Add(c.Clone());
            foreach (var child in original.transform.children) Clone(child.gameObject, g.transform, map);
            return g;
        }

        static bool Live(MonoBehaviour s) =>
            !s.gameObject.dead && !s.gameObject.prefab && s.awoken && s.enabled && s.gameObject.activeInHierarchy && !s.gameObject.Doomed;

        // Messages are called by name, public or not.
        static void Send(MonoBehaviour s, string message, params object[] args)
        {
            var key = (s.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(s, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        // Each trigger that overlaps a collider of another root object: Enter, Stay on later frames, Exit when they part.
        static void Triggers()
        {
            var all = Object.FindObjectsOfType<BoxCollider>();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject.root != all[j].gameObject.root && all[i].Overlaps(all[j]))
                        now.Add((all[i], all[j]));
            foreach (var (a, b) in contacts) if (!now.Contains((a, b))) Contact(a, b, "OnTriggerExit");
            foreach (var (a, b) in now) Contact(a, b, contacts.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            contacts = now;
        }

        static void Contact(BoxCollider a, BoxCollider b, string message)
        {
            foreach (var s in a.gameObject.comps.OfType<MonoBehaviour>().ToArray()) if (Live(s)) Send(s, message, b);
            foreach (var s in b.gameObject.comps.OfType<MonoBehaviour>().ToArray()) if (Live(s)) Send(s, message, a);
        }

        // Every object of the old scene goes, but those kept by DontDestroyOnLoad; the new scene wakes
        // as it is built, then every live script hears of the load.
        static void Load(int index, bool announce)
        {
            GameObject old;
            while ((old = objects.FirstOrDefault(g => !g.prefab && !g.keep && g.transform.parent is null)) is not null) Kill(old);
            level = index;
            scenes[index].build();
            if (announce) foreach (var s in scripts.ToArray()) if (Live(s)) Send(s, "OnLevelWasLoaded", index);
            Flush();
        }

        static void Flush()
        {
            while (doomed.Count > 0)
            {
                GameObject g = doomed[0];
                doomed.RemoveAt(0);
                Kill(g);
            }
        }

        // OnDestroy on the object's scripts, then its children; after that it equals null.
        static void Kill(GameObject g)
        {
            if (g.dead) return;
            g.doomed = true;
            foreach (var s in g.comps.OfType<MonoBehaviour>().ToArray()) if (s.awoken) Send(s, "OnDestroy");
            foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
            g.Die();
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
            scripts.RemoveAll(s => ReferenceEquals(s.gameObject, g));
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public int fingerId, tapCount;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount => Player.touches.Length;
        public static Touch[] touches => Player.touches.ToArray();
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 800 by 480 pixels, whereas Unity reports the size of the real
        /// display or window.
        /// </summary>
        public static int width => 800;
        public static int height => 480;
    }

    public static class Application
    {
        public static string loadedLevelName => Player.scenes[Player.level].name;
        public static int loadedLevel => Player.level;
        public static void OpenURL(string url) => Player.OpenedUrl = url;

        // Loads at the end of the frame; a name matches whatever its letter case.
        public static void LoadLevel(int index) => Player.pending = index;
        public static void LoadLevel(string name)
        {
            int index = Player.scenes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0) Debug.Log("Level '" + name + "' couldn't be loaded: no scene has that name.");
            else Player.pending = index;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to the process's standard output, not to Unity's console or player log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Values in memory, read from Player.PrefsFile when the program starts and written by Save.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();

        /// <summary>
        /// Each key is saved as a tab-separated line of key, type and value in PrefsFile, whereas
        /// Unity keeps preferences in platform storage such as the Windows registry; only int and
        /// float values exist here, while Unity's PlayerPrefs also stores strings.
        /// </summary>
        public static void Save() => File.WriteAllLines(Player.PrefsFile,
            values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(Player.PrefsFile)) return;
            foreach (var line in File.ReadAllLines(Player.PrefsFile).Select(l => l.Split('\t')).Where(l => l.Length == 3))
                values[line[0]] = line[1] == "int" ? (object)int.Parse(line[2], CultureInfo.InvariantCulture) : float.Parse(line[2], CultureInfo.InvariantCulture);
        }
    }
}
