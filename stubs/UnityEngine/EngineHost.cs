// Stand-in for the Unity player loop. Not Unity API: the host program uses this class to register
// scenes, run frames, give input for the next frame and click what the EventSystem would reach.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        internal static int pendingScene = -1;
        internal static int activeScene = -1;
        static int building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>What GUI.Label and GUI.Button drew in the last frame.</summary>
        public static readonly List<string> Drawn = new List<string>();

        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = (name, build);
        }

        /// <summary>Destroys every object and clears the loop, time and input, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList())
            {
                DestroyTree(go);
            }
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            Drawn.Clear();
            pendingScene = -1;
            activeScene = -1;
            Time.time = 0f;
            Time.frameCount = 0;
            Input.Clear();
        }

        /// <summary>Loads a scene at once, as the player does for the first scene.</summary>
        public static void Start(int buildIndex)
        {
            pendingScene = buildIndex;
            LoadPendingScene();
        }

        /// <summary>
        /// Only Start, Update and OnGUI are called each frame; Unity's loop also calls FixedUpdate
        /// and LateUpdate, which never run here.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            Input.BeginFrame();
            foreach (var mb in Behaviours())
            {
                if (!mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (var mb in Behaviours().Where(b => b.started))
            {
                Call(mb, "Update");
            }
            Drawn.Clear();
            foreach (var mb in Behaviours().Where(b => b.started))
            {
                Call(mb, "OnGUI");
            }
            // Coroutines resume after OnGUI here, whereas in Unity yield null and WaitForSeconds
            // resume after Update and before OnGUI.
            foreach (var co in coroutines.ToList())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                }
                if (co.Ready)
                {
                    co.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            Input.Clear();
            LoadPendingScene();
        }

        /// <summary>GetMouseButtonUp(0) is true during the next frame.</summary>
        public static void ReleaseMouse()
        {
            Input.pendingMouseUp = true;
        }

        /// <summary>GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.pendingKeys.Add(key);
        }

        /// <summary>
        /// The EventSystem's rule: a pointer reaches an active object only when its Selectable, if it
        /// has one, is interactable and every CanvasGroup on it or above it blocks raycasts and is
        /// interactable.
        /// </summary>
        public static bool CanReach(GameObject target)
        {
            // No hit test is made, so position, size and objects in front are ignored; Unity's
            // EventSystem raycasts under the pointer and reaches only the topmost target.
            if (target == null || !target.activeInHierarchy)
            {
                return false;
            }
            var selectable = target.GetComponent<UI.Selectable>();
            if (selectable != null && (!selectable.enabled || !selectable.IsInteractable()))
            {
                return false;
            }
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                foreach (var group in t.gameObject.components.OfType<CanvasGroup>())
                {
                    if (group.enabled && (!group.blocksRaycasts || !group.interactable))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>A click: the object's click handlers run when the pointer reaches it.</summary>
        public static bool Click(GameObject target)
        {
            if (!CanReach(target))
            {
                return false;
            }
            // Only handlers on the target itself run; Unity sends the click up to the nearest
            // ancestor that has a click handler when the target has none.
            foreach (var handler in target.components.OfType<IPointerClickHandler>().ToList())
            {
                handler.OnPointerClick(new PointerEventData());
            }
            return true;
        }

        /// <summary>Takes an object out of the scene, as a prefab asset that Instantiate copies.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            foreach (var go in prefab.Tree(true).ToList())
            {
                objects.Remove(go);
                components.RemoveAll(c => c.gameObject == go);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return components.OfType<MonoBehaviour>().Where(b => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy).ToList();
        }

        internal static void LoadPendingScene()
        {
            if (pendingScene < 0)
            {
                return;
            }
            int index = pendingScene;
            pendingScene = -1;
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.kept).ToList())
            {
                DestroyTree(go);
            }
            activeScene = index;
            building++;
            try
            {
                scenes[index].build();
            }
            finally
            {
                building--;
            }
            Wake(null);
        }

        /// <summary>
        /// Awake (then OnEnable) for every sleeping component on an active object in scope (all
        /// objects when scope is null), in the order the components were added.
        /// </summary>
        internal static void Wake(GameObject scope)
        {
            if (building > 0)
            {
                return;
            }
            var inScope = scope == null ? null : new HashSet<GameObject>(scope.Tree(false));
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy && objects.Contains(mb.gameObject) && (inScope == null || inScope.Contains(mb.gameObject)))
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                    if (mb.enabled && !mb.destroyed)
                    {
                        Call(mb, "OnEnable");
                    }
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = method;
            }
            return method;
        }

        internal static void Call(MonoBehaviour mb, string message)
        {
            if (mb.destroyed)
            {
                return;
            }
            // The return value is dropped, so a Start declared as IEnumerator never runs its body,
            // whereas Unity starts it as a coroutine.
            FindMethod(mb.GetType(), message)?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.SetParentQuietly(null);
                DestroyTree(go);
            }
            else if (obj is Component c && !c.destroyed)
            {
                c.gameObject.components.Remove(c);
                components.Remove(c);
                Kill(c);
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var g in go.Tree(true).ToList())
            {
                foreach (var c in g.components.ToList())
                {
                    components.Remove(c);
                    Kill(c);
                }
                g.destroyed = true;
                objects.Remove(g);
            }
        }

        static void Kill(Component c)
        {
            // Only OnDestroy runs; Unity calls OnDisable first on an enabled component of an
            // active object.
            if (c is MonoBehaviour mb && mb.awoken)
            {
                Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
            }
            c.destroyed = true;
        }

        internal static bool IsLoaded(int buildIndex)
        {
            return activeScene == buildIndex && pendingScene < 0;
        }

        // Serialized fields as Unity's loader leaves them: never null for strings, arrays, lists
        // and [Serializable] classes.
        internal static void SetSerializedDefaults(object target, int depth)
        {
            if (depth > 7)
            {
                return;
            }
            // Only public fields get defaults; Unity also fills private fields marked
            // SerializeField, which stay null here.
            foreach (var field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(target) != null || field.IsInitOnly)
                {
                    continue;
                }
                Type type = field.FieldType;
                if (type == typeof(string))
                {
                    field.SetValue(target, string.Empty);
                }
                else if (type.IsArray && type.GetArrayRank() == 1)
                {
                    field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    field.SetValue(target, Activator.CreateInstance(type));
                }
                else if (type.IsClass && type.IsSerializable && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    object value = Activator.CreateInstance(type);
                    SetSerializedDefaults(value, depth + 1);
                    field.SetValue(target, value);
                }
            }
        }

        // Instantiate: copies the hierarchy and points every reference into it, listeners
        // included, at the copies.
        internal static Dictionary<Object, Object> Clone(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            building++;
            GameObject copy;
            try
            {
                copy = CloneObject(source, map, pairs);
            }
            finally
            {
                building--;
            }
            foreach (var (from, to) in pairs)
            {
                if (from is Transform place)
                {
                    ((Transform)to).position = place.position;
                    ((RectTransform)to).rect = ((RectTransform)place).rect;
                    continue;
                }
                for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    // Every field is copied, including private and non-serialized ones and
                    // run-time UnityEvent listeners; Unity's Instantiate carries over only
                    // serialized data.
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(to, CopyValue(field.GetValue(from), map, 0));
                    }
                }
                if (from is Behaviour b)
                {
                    ((Behaviour)to).isEnabled = b.isEnabled;
                }
            }
            Wake(copy);
            return map;
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            // The copy keeps the source's name; Unity's Instantiate appends (Clone) to the root
            // copy's name.
            var copy = new GameObject(source.name);
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            pairs.Add((source.transform, copy.transform));
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var twin = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(twin);
                map[c] = twin;
                pairs.Add((c, twin));
            }
            foreach (var child in source.transform.children)
            {
                CloneObject(child.gameObject, map, pairs).transform.SetParentQuietly(copy.transform);
            }
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || depth > 7)
            {
                return value;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out var twin) ? twin : o;
            }
            if (value is Delegate d)
            {
                return Delegate.Combine(d.GetInvocationList().Select(one => RemapDelegate(one, map)).ToArray());
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    list.Add(CopyValue(item, map, depth + 1));
                }
                return list;
            }
            if (type.IsClass && type != typeof(string) && (type.IsSerializable || value is Events.UnityEventBase))
            {
                return CopyFields(value, map, depth);
            }
            return value;
        }

        static object CopyFields(object value, Dictionary<Object, Object> map, int depth)
        {
            object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
            for (Type t = value.GetType(); t != null; t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(copy, CopyValue(field.GetValue(value), map, depth + 1));
                }
            }
            return copy;
        }

        static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            object target = d.Target;
            if (target is Object o && map.TryGetValue(o, out var twin))
            {
                return Delegate.CreateDelegate(d.GetType(), twin, d.Method);
            }
            if (target != null && target.GetType().IsDefined(typeof(CompilerGeneratedAttribute)))
            {
                object closure = RuntimeHelpers.GetUninitializedObject(target.GetType());
                foreach (var field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object v = field.GetValue(target);
                    field.SetValue(closure, v is Object obj && map.TryGetValue(obj, out var t) ? t : v);
                }
                return Delegate.CreateDelegate(d.GetType(), closure, d.Method);
            }
            return d;
        }
    }
}
