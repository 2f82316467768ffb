// Stand-in of the Unity engine's API (objects, components, transforms), for running this client without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static void Destroy(Object obj) { UnityStandIn.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { UnityStandIn.Destroy(obj, t); }
        public static T Instantiate<T>(T original) where T : Object { return (T)UnityStandIn.Instantiate(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)UnityStandIn.Instantiate(original, parent); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return UnityStandIn.FindObjects(type, false).FirstOrDefault(); }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner?.name; } set { owner.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return UnityStandIn.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { UnityStandIn.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this)); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        /// <summary>The count of Start passes when the object came into the scene (a copy: when it was made).</summary>
        internal int born = UnityStandIn.startPasses;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject carries a RectTransform here; in Unity only UI objects do, and
            // others have a plain Transform.
            transform = new RectTransform { owner = this };
            components.Add(transform);
            UnityStandIn.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parentTransform is null || transform.parentTransform.owner.activeInHierarchy); } }

        /// <summary>
        /// Activating only wakes scripts not yet awake at and below this object; no OnEnable or
        /// OnDisable is sent, where Unity sends both.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (activeInHierarchy) UnityStandIn.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
            UnityStandIn.FillInspectorFields(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour) UnityStandIn.Awake(behaviour);
            return component;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = (T)(object)components.FirstOrDefault(c => c is T);
            return component != null;
        }

        public bool TryGetComponent(Type type, out Component component)
        {
            component = components.FirstOrDefault(type.IsInstanceOfType);
            return !(component is null);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        /// <summary>The object's component of that type; a missing one is added, as the scene held it from its load: so a
        /// script on an object that has seen a frame's Start pass has run its Start.</summary>
        public Component GetComponent(Type type)
        {
            var found = components.FirstOrDefault(type.IsInstanceOfType);
            // Unity's GetComponent gives null for a missing component instead of adding one.
            if (found is null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                found = AddComponent(type);
                if (born < UnityStandIn.startPasses && found is MonoBehaviour behaviour) UnityStandIn.Start(behaviour);
            }
            return found;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 eulerAngles;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // The world position only adds up the local positions of the parents; Unity also
            // applies each parent's rotation and scale.
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform is null) UnityStandIn.roots.Remove(owner); else parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent is null) UnityStandIn.roots.Add(owner); else newParent.children.Add(this);
            position = world;
            if (owner.activeInHierarchy) UnityStandIn.AwakeTree(owner);
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
                current = part == ".." ? current.parentTransform : current.children.FirstOrDefault(c => c.owner.name == part) ?? UnityStandIn.NewChild(current, part);
            return current;
        }

        /// <summary>
        /// Past the last child Unity throws; here children named by their index ("0", "1", …) are
        /// made until the index exists.
        /// </summary>
        public Transform GetChild(int index)
        {
            while (children.Count <= index) UnityStandIn.NewChild(this, children.Count.ToString());
            return children[index];
        }

        public void SetSiblingIndex(int index)
        {
            var list = parentTransform?.children;
            if (list == null) return;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float resumeAt;
        internal int frame = -1;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
