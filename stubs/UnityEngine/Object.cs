// Stand-in for the game engine (UnityEngine), not the engine: its objects, components and
// transforms, with only the members that src/ and the start call (../shared/engine.md).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool dead;

        // The engine's null rule: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            a is null || b is null ? (a is null || a.dead) && (b is null || b.dead) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => (other is null || other is Object) && this == (Object)other;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => (this is Component c ? c.gameObject.name : name) + " (" + GetType().FullName + ")";

        /// <summary>
        /// Only a GameObject can be passed here because a component fails the cast, whereas Unity
        /// also accepts a component and removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => Player.Doom((GameObject)obj);
        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).root.keep = true;
        /// <summary>
        /// A component passed here reaches Player.Copy as null, whereas Unity clones a component
        /// together with its object.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Player.Copy(original as GameObject);
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Player.objects.Where(g => !g.prefab && g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, keep, doomed, prefab = Player.makingPrefab;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = Add(new Transform());
            Player.objects.Add(this);
        }

        public bool activeSelf => self;
        internal bool activeInHierarchy => self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => self; set => SetActive(value); }
        public void SetActive(bool value) { self = value; Player.Wake(this); }
        public T AddComponent<T>() where T : Component, new() { var c = Add(new T()); Player.Wake(this); return c; }
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        /// <summary>
        /// Inactive children are searched too in this stub, while Unity's parameterless
        /// GetComponentInChildren and GetComponentsInChildren skip inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => transform.Tree().SelectMany(t => t.gameObject.comps).OfType<T>().ToArray();

        internal void Die()
        {
            dead = true;
            foreach (var c in comps) c.dead = true;
        }
        internal GameObject root => transform.parent is null ? this : transform.parent.gameObject.root;
        internal bool Doomed => doomed || transform.parent is not null && transform.parent.gameObject.Doomed;
        internal T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            comps.Add(c);
            if (c is MonoBehaviour m) Player.Made(m);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal Component Clone()
        {
            var c = (Component)MemberwiseClone();
            if (c is MonoBehaviour m) m.awoken = m.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Player.Resume(new Player.Routine { owner = this, body = routine });
        public void Invoke(string methodName, float time) => Player.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        Transform up_;
        internal Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Parents' localScale is ignored here, while Unity scales the local position by the
            // parents' scale.
            get => up_ is null ? localPosition : up_.position + up_.rotation * localPosition;
            set => localPosition = up_ is null ? value : Quaternion.Inverse(up_.rotation) * (value - up_.position);
        }
        public Quaternion rotation
        {
            get => up_ is null ? localRotation : up_.rotation * localRotation;
            set => localRotation = up_ is null ? value : Quaternion.Inverse(up_.rotation) * value;
        }
        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => up_;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                up_?.children.Remove(this);
                up_ = value;
                up_?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 up => rotation * Vector3.up;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target, Vector3 worldUp) => rotation = Quaternion.LookRotation(target.position - position, worldUp);

        internal IEnumerable<Transform> Tree() => new[] { this }.Concat(children.ToArray().SelectMany(c => c.Tree()));
    }
}
