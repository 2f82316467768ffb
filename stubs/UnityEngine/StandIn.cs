// Stand-in of the Unity engine's run time (scenes, frames, messages, coroutines, inspector wiring), for running this client without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>The player's side of the engine: the scene table, scene loading and the frame loop.</summary>
    public static class UnityStandIn
    {
        /// <summary>Scene name → the root script types its root GameObject carries.</summary>
        public static readonly Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]>();
        public static string SceneName { get; private set; }
        public static GameObject SceneRoot { get; private set; }
        /// <summary>Values a scene sets in the inspector, keyed "Type.field"; given to each new script of that type before its Awake.</summary>
        public static readonly Dictionary<string, object> InspectorValues = new Dictionary<string, object>();
        /// <summary>Raised with the scene's name as each scene loads, before its scripts wake.</summary>
        public static event Action<string> SceneLoaded;
        /// <summary>Exceptions thrown by scripts; like Unity, they are printed and the frame goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public const float FrameSeconds = 1f / 30f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        /// <summary>The scene's root objects: the scene root first, then objects the code made without a parent (a toast).</summary>
        public static IReadOnlyList<GameObject> Roots { get { return roots; } }
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static readonly HashSet<GameObject> copies = new HashSet<GameObject>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static string pendingScene;
        static AsyncOperation pendingOperation;
        static int frameCount;
        internal static int startPasses;

        static float Now { get { return (float)clock.Elapsed.TotalSeconds; } }

        /// <summary>Like Unity, an exception left unhandled on another thread (a socket's receive callback) is printed and the player goes on.</summary>
        static UnityStandIn()
        {
            ExceptionHandling.SetUnhandledExceptionHandler(e => { Console.WriteLine("EXCEPTION on a thread " + e.GetType().Name + ": " + e.Message); return true; });
        }

        /// <summary>Replaces the current scene at once with the named one.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (var root in roots.ToList()) DestroyNow(root);
            pendingDestroys.Clear();
            coroutines.Clear();
            copies.Clear();
            SceneName = name;
            SceneRoot = new GameObject(name);
            SceneLoaded?.Invoke(name);
            if (Scenes.TryGetValue(name, out Type[] types)) foreach (var type in types) SceneRoot.AddComponent(type);
            else Debug.LogError("No scene named " + name + " in the scene table");
        }

        internal static AsyncOperation RequestScene(string name)
        {
            pendingScene = name;
            return pendingOperation = new AsyncOperation();
        }

        /// <summary>One frame: a requested scene load, Start of new scripts, Update, coroutines, then the frame's destroys.</summary>
        public static void Frame()
        {
            float now = Now;
            Time.deltaTime = Math.Min(now - Time.time, 1f / 3f);
            Time.time = now;
            frameCount++;
            if (pendingScene != null)
            {
                // A requested load runs at the start of the next Frame, and its operation reports
                // done with progress 1 at once; Unity's asynchronous load can span several frames.
                var operation = pendingOperation;
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
                operation.progress = 1f;
                operation.isDone = true;
            }
            var behaviours = FindObjects(typeof(MonoBehaviour), false).Cast<MonoBehaviour>().ToList();
            startPasses++;
            foreach (var behaviour in behaviours) Start(behaviour);
            foreach (var behaviour in behaviours) if (Alive(behaviour)) Call(behaviour, "Update");
            foreach (var coroutine in coroutines.ToList()) if (coroutine.resumeAt <= Now) Step(coroutine);
            foreach (var pending in pendingDestroys.Where(p => p.Value <= Now).ToList())
            {
                pendingDestroys.Remove(pending);
                DestroyNow(pending.Key);
            }
        }

        /// <summary>Runs n frames at about 30 a second.</summary>
        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                float start = Now;
                Frame();
                int rest = (int)((start + FrameSeconds - Now) * 1000);
                if (rest > 0) Thread.Sleep(rest);
            }
        }

        /// <summary>Runs frames for the given real time.</summary>
        public static void Wait(float seconds)
        {
            float end = Now + seconds;
            do RunFrames(1); while (Now < end);
        }

        /// <summary>Runs frames until the condition holds (true) or the time is up (false).</summary>
        public static bool RunUntil(Func<bool> condition, float timeoutSeconds)
        {
            float end = Now + timeoutSeconds;
            while (!condition())
            {
                if (Now >= end) return false;
                RunFrames(1);
            }
            return true;
        }

        /// <summary>Sends OnApplicationQuit to the active scripts, as Unity does when the player quits.</summary>
        public static void Quit()
        {
            foreach (var behaviour in FindObjects(typeof(MonoBehaviour), false).Cast<MonoBehaviour>().ToList()) Call(behaviour, "OnApplicationQuit");
        }

        static bool IsEngine(Type type) { return type.Namespace != null && type.Namespace.StartsWith("UnityEngine"); }

        static bool Alive(MonoBehaviour behaviour)
        {
            Transform root = behaviour.transform;
            while (!(root.parentTransform is null)) root = root.parentTransform;
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy && roots.Contains(root.owner);
        }

        static void Call(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            string key = type.FullName + "." + message;
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; method == null && !IsEngine(t); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method == null) return;
            try
            {
                // Any message whose method returns an IEnumerator runs as a coroutine here, Awake
                // and Update included; Unity runs Start that way, but not Awake or Update.
                if (method.Invoke(behaviour, null) is IEnumerator routine) StartCoroutine(behaviour, routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            string at = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => !l.StartsWith("at System.")) ?? "";
            Console.WriteLine("EXCEPTION " + e.GetType().Name + ": " + e.Message + " " + at);
        }

        internal static void Start(MonoBehaviour behaviour)
        {
            if (!behaviour.started && Alive(behaviour)) { behaviour.started = true; Call(behaviour, "Start"); }
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour.awoken) return;
            behaviour.awoken = true;
            Call(behaviour, "Awake");
        }

        internal static void AwakeTree(GameObject root)
        {
            foreach (var behaviour in root.components.OfType<MonoBehaviour>().ToList()) Awake(behaviour);
            foreach (var child in root.transform.children.ToList()) if (child.owner.active) AwakeTree(child.owner);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner };
            coroutine.stack.Push(routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy || !coroutines.Contains(coroutine)) { coroutines.Remove(coroutine); return; }
            if (coroutine.frame == frameCount) return;
            coroutine.frame = frameCount;
            try
            {
                while (coroutine.stack.Count > 0)
                {
                    var routine = coroutine.stack.Peek();
                    if (!routine.MoveNext()) { coroutine.stack.Pop(); continue; }
                    if (routine.Current is IEnumerator nested) { coroutine.stack.Push(nested); continue; }
                    // Only WaitForSeconds delays. Any other yielded value, an AsyncOperation or a
                    // Coroutine among them, resumes on the next frame, where Unity waits for the
                    // operation to finish or the coroutine to end.
                    coroutine.resumeAt = routine.Current is WaitForSeconds wait ? Now + wait.seconds : 0f;
                    return;
                }
            }
            catch (Exception e) { Report(e); }
            coroutines.Remove(coroutine);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (!(obj is null)) pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Now + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                foreach (var each in Descendants(gameObject))
                {
                    each.destroyed = true;
                    foreach (var component in each.components) component.destroyed = true;
                }
                if (gameObject.transform.parentTransform is null) roots.Remove(gameObject);
                else gameObject.transform.parentTransform.children.Remove(gameObject.transform);
                coroutines.RemoveAll(c => c.owner.destroyed);
            }
            else if (obj is Component component && !(obj is Transform))
            {
                component.destroyed = true;
                component.owner.components.Remove(component);
                coroutines.RemoveAll(c => c.owner.destroyed);
            }
            else obj.destroyed = true;
        }

        internal static IEnumerable<GameObject> Descendants(GameObject root, bool includeInactive = true)
        {
            if (!includeInactive && !root.active) yield break;
            yield return root;
            foreach (var child in root.transform.children.ToList())
                foreach (var each in Descendants(child.owner, includeInactive)) yield return each;
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            return roots.ToList().SelectMany(root => Descendants(root, includeInactive))
                .SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType).ToArray<Object>())
                .Where(o => !o.destroyed);
        }

        internal static Transform NewChild(Transform parent, string name)
        {
            var child = new GameObject(name);
            roots.Remove(child);
            child.born = parent.owner.born;
            child.transform.parentTransform = parent;
            parent.children.Add(child.transform);
            return child.transform;
        }

        /// <summary>Fills the null inspector fields of a new script as a scene would (see DESIGN.md).</summary>
        internal static void FillInspectorFields(Component component)
        {
            var taken = new HashSet<object>();
            // Unity fills these from the saved scene and leaves an unassigned object reference
            // null. Here a field gets its InspectorValues entry, or, when it is null and declared
            // outside the engine, whatever Blank makes for it.
            foreach (var field in Fields(component.GetType()))
                if (Given(component, field, out object set))
                    field.SetValue(component, set is string path && typeof(Object).IsAssignableFrom(field.FieldType) ? Part(field.FieldType, component.transform.Find(path))
                        : CopyValue(set, new Dictionary<Object, Object>()));
                else if (!IsEngine(field.DeclaringType) && field.GetValue(component) is null)
                {
                    object value = Blank(field.FieldType, field.Name, component.transform, taken);
                    if (value != null) field.SetValue(component, value);
                    taken.Add(value);
                }
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(Component); t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(field)) yield return field;
        }

        static bool Serialized(FieldInfo field)
        {
            return (field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute));
        }

        // A value the scene sets, keyed "Type.field" for every object, "NAME/Type.field" or "PARENT/NAME/Type.field" for
        // the objects named so; a string for an object field is the path from the holder (".." its parent) of what the field links to.
        static bool Given(Component component, FieldInfo field, out object value)
        {
            string key = field.DeclaringType.Name + "." + field.Name, name = component.name + "/";
            Transform parent = component.transform.parentTransform;
            return InspectorValues.TryGetValue(name + key, out value) || parent != null && InspectorValues.TryGetValue(parent.name + "/" + name + key, out value)
                || InspectorValues.TryGetValue(key, out value);
        }

        static object Part(Type type, Transform child)
        {
            if (type == typeof(GameObject)) return child.gameObject;
            return typeof(Transform).IsAssignableFrom(type) ? child : child.owner.components.FirstOrDefault(type.IsInstanceOfType) ?? child.owner.AddComponent(type);
        }

        // Two fields of one script are two objects of the scene (Code1..Code5), so a held instance serves one of them.
        static object Blank(Type type, string name, Transform holder, HashSet<object> taken)
        {
            // A GameObject field gets the holder's child named like the field, made if missing by
            // Transform.Find; in Unity an unset one is null.
            if (type == typeof(GameObject)) return holder.Find(name).gameObject;
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (!IsEngine(type))
                {
                    // The screen or dialog that holds the script is the one it refers to, never a copy of it.
                    for (Transform above = holder.parentTransform; above != null; above = above.parentTransform)
                        if (above.owner.components.FirstOrDefault(type.IsInstanceOfType) is Component screen) return screen;
                    // What lies under the holder is its own part (a prefab's, say), not an object it refers back to; a copy the
                    // code made (a dealt card) is no object of the scene.
                    var held = FindObjects(type, true).FirstOrDefault(o => !taken.Contains(o) && !Under(((Component)o).transform, holder) && !copies.Contains(((Component)o).gameObject));
                    if (!(held is null)) return held;
                    // Another scene's screen is not in this one: the field stays empty.
                    if (Scenes.Values.Any(types => types.Any(type.IsAssignableFrom))) return null;
                    // The outermost script above that has a field for it (the screen's message box, say) holds it, so both share one.
                    Component outer = null;
                    FieldInfo outerField = null;
                    for (Transform above = holder.parentTransform; above != null; above = above.parentTransform)
                        foreach (var script in above.owner.components.Where(c => !IsEngine(c.GetType())))
                            foreach (var field in Fields(script.GetType()).Where(f => f.FieldType == type && f.GetValue(script) is null && !Given(script, f, out _)))
                                (outer, outerField) = (script, field);
                    if (outer != null && !type.IsAbstract)
                    {
                        var shared = Part(type, outer.transform.Find(outerField.Name));
                        outerField.SetValue(outer, shared);
                        return shared;
                    }
                }
                if (type.IsAbstract) return null;
                // Otherwise the field links to a child named after it, with the component added if
                // the child has none. For example, a field named label on holder Panel gets
                // Panel/label. Unity would give null.
                return Part(type, holder.Find(name));
            }
            // An asset field that is not a component (a Sprite, say) gets a new instance named
            // like the field, where Unity leaves an unset one null.
            if (typeof(Object).IsAssignableFrom(type)) return type.IsAbstract ? null : Asset(type, name);
            if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()) && !typeof(Component).IsAssignableFrom(type.GetElementType()) && type.GetElementType() != typeof(GameObject))
            {
                // Asset arrays get 52 entries named after the field and an index, "name 0" to
                // "name 51"; in Unity an unset array is empty.
                var assets = Array.CreateInstance(type.GetElementType(), 52);
                for (int i = 0; i < assets.Length; i++) assets.SetValue(Asset(type.GetElementType(), name + " " + i), i);
                return assets;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            return null;
        }

        static bool Under(Transform transform, Transform holder)
        {
            for (transform = transform.parentTransform; transform != null; transform = transform.parentTransform) if (transform == holder) return true;
            return false;
        }

        static Object Asset(Type type, string name)
        {
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        /// <summary>A copy of the original under parent; the original is a prefab, so it leaves the scene and is kept as an asset.</summary>
        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null) return Asset(original.GetType(), original.name + "(Clone)");
            // Unity leaves the original where it is. Here a source in the scene is unhooked from
            // roots or from its parent, and its pending destroys are dropped. It then lives on as
            // a prefab whose scripts Alive rejects, so they get no Start or Update.
            if (roots.Remove(source) || source.transform.parentTransform?.children.Remove(source.transform) == true)
            {
                source.transform.parentTransform = null;
                pendingDestroys.RemoveAll(p => p.Key is GameObject g && Descendants(source).Contains(g));
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, parent, map);
            copy.name = source.name + "(Clone)";
            // With born equal to the current pass count, a script that GetComponent adds to the
            // copy later in this frame gets no Start at once. For example, a copy made in pass 5
            // has born 5, so its added scripts start only after Frame raises the count to 6.
            foreach (var each in Descendants(copy)) each.born = startPasses;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList()) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            if (copy.activeInHierarchy) AwakeTree(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = parent is null ? new GameObject(source.name) : NewChild(parent, source.name).gameObject;
            copies.Add(copy);
            copy.active = source.active;
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)copy.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.eulerAngles = from.eulerAngles;
            to.sizeDelta = from.sizeDelta;
            map[source] = copy;
            map[from] = to;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.owner = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children.ToList()) CloneTree(child.owner, to, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsEngine(t) ? !field.IsInitOnly : Serialized(field)) field.SetValue(to, CopyValue(field.GetValue(from), map));
            if (from is Behaviour behaviour) ((Behaviour)to).enabled = behaviour.enabled;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj) return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            if (value is UnityEventBase) return Activator.CreateInstance(value.GetType());
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            return value;
        }
    }
}
