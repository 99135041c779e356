// Stand-in for the engine's player loop. Host is the host-side API (not engine API) that the example
// program and the tests call: register scenes and prefabs, load the first scene, run frames, press
// keys, hold axes, click objects, name layers. It also runs the lifecycle, messages, Invoke and
// coroutines that the engine classes hand to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal const int PrefabScene = -1, KeptScene = 0;
        /// <summary>
        /// Each simulated frame advances unscaled time by exactly 0.02 s, unlike Unity, where a
        /// frame's delta is the real time that frame took.
        /// </summary>
        public const float FrameTime = 0.02f;

        internal sealed class Timed { internal MonoBehaviour owner; internal string method; internal float at, repeat; }
        sealed class SceneEntry { internal string name; internal int index; internal Action builder; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Timed> invokes = new List<Timed>();
        static readonly List<GameObject> asleep = new List<GameObject>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<SceneEntry> scenes = new List<SceneEntry>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static SceneEntry active, pending;
        static int sceneCount;
        static bool inFrame, building;
        static int frame;
        static float fixedClock;

        /// <summary>Every line the scripts logged, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Prints each logged line to standard output as it comes.</summary>
        public static bool Echo;
        /// <summary>Set when the game called Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        internal static Scene ActiveScene { get { return active == null ? new Scene() : new Scene(active.name, active.index); } }

        // ---- host-side calls -------------------------------------------------------------------

        public static void RegisterScene(string name, int buildIndex, Action builder)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add(new SceneEntry { name = name, index = buildIndex, builder = builder });
        }

        /// <summary>Makes an object (with its children) a prefab: outside every scene, never awake,
        /// never found, copied by Instantiate. Resources.Load finds it by name.</summary>
        public static GameObject RegisterPrefab(GameObject go)
        {
            foreach (Transform t in go.transform.Hierarchy())
            {
                objects.Remove(t.gameObject);
                asleep.Remove(t.gameObject);
                t.gameObject.inWorld = false;
            }
            go.scene = PrefabScene;
            prefabs[go.name] = go;
            return go;
        }
        public static GameObject Prefab(string name) { return prefabs.TryGetValue(name, out GameObject go) ? go : null; }

        public static void NameLayer(int layer, string name) { LayerMask.names[name] = layer; }

        /// <summary>Loads the first scene at once.</summary>
        public static void LoadFirstScene(string name)
        {
            SceneManager.LoadScene(name);
            LoadPending();
        }

        /// <summary>Destroys every object in scenes and kept across loads, and clears time, input,
        /// audio and PlayerPrefs, as a fresh launch would find them. Prefabs stay registered.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parentTransform == null).ToList()) DestroyNow(go);
            objects.Clear(); asleep.Clear(); startQueue.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); Log.Clear();
            active = pending = null;
            frame = 0; fixedClock = 0f;
            Time.time = Time.unscaledTime = Time.fixedTime = Time.frameTime = 0f; Time.timeScale = 1f;
            Input.Clear();
            AudioListener.volume = 1f; AudioListener.pause = false;
            QualitySettings.level = 2;
            QuitRequested = false;
            PlayerPrefs.DeleteAll();
        }

        public static void RunSeconds(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n && !QuitRequested; i++) RunFrame();
        }
        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++) RunFrame();
        }
        public static void PressKey(KeyCode key) { Input.down.Add(key); RunFrame(); }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }

        /// <summary>Wakes and starts what a scene load or the host made, as the engine does before a
        /// frame's input.</summary>
        public static void StartPending()
        {
            WakeAsleep();
            RunStarts();
        }

        /// <summary>A left-button pointer click: pointer-down and click handlers, then the Button.</summary>
        public static void Click(GameObject go)
        {
            StartPending();
            var data = new PointerEventData();
            // The click reaches only the clicked object's own components, with no raycast and no
            // pointer-up, unlike Unity's event system, which raycasts and passes each pointer
            // event up to the nearest parent that handles it.
            foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) Guard(() => h.OnPointerDown(data), h.GetType().Name + ".OnPointerDown");
            foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>()) Guard(() => h.OnPointerClick(data), h.GetType().Name + ".OnPointerClick");
            Button b = go.GetComponent<Button>();
            if (b != null && b.interactable && b.isActiveAndEnabled) Guard(b.onClick.Invoke, go.name + ".onClick");
        }

        /// <summary>The PlayerPrefs as they stand, as JSON.</summary>
        public static string Prefs { get { return PlayerPrefs.ToJson(); } }

        /// <summary>Objects in the loaded scenes, active or not, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }
        internal static IEnumerable<GameObject> Active() { return Objects.Where(o => o.activeInHierarchy); }

        /// <summary>Calls a method (any access) on a component, converting a text argument to the
        /// parameter's type; this is what a button's onClick entry does.</summary>
        public static object Call(Component target, string method, object arg)
        {
            MethodInfo m = Method(target.GetType(), method, arg == null ? 0 : 1) ?? Method(target.GetType(), method, 0);
            if (m == null)
            {
                LogError(target.GetType().Name + " has no method " + method);
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException, target.GetType().Name + "." + method); }
            return null;
        }

        static object Convert(object arg, Type type)
        {
            if (arg == null || type.IsInstanceOfType(arg) || !(arg is string s)) return arg;
            // A text argument for a GameObject parameter picks the first object with that name,
            // unlike a Unity onClick entry, which stores a reference to one object.
            if (type == typeof(GameObject)) return objects.FirstOrDefault(o => o.name == s);
            return System.Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        // ---- the frame -------------------------------------------------------------------------

        static void RunFrame()
        {
            inFrame = true;
            WakeAsleep();
            RunStarts();
            fixedClock += FrameTime * Time.timeScale;
            while (Time.timeScale > 0f && fixedClock >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedClock -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.time = Time.fixedTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                RunStarts();
            }
            Time.unscaledTime += FrameTime;
            Time.frameTime += FrameTime * Time.timeScale;
            Time.time = Time.frameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Each("Update");
            RunInvokes();
            Resume(co => co.wait == null && co.frame < frame || co.wait is WaitForSeconds && Time.time >= co.resumeAt
                || co.wait is Coroutine c && c.done || co.wait is WWW w && w.isDone);
            Each("LateUpdate");
            Resume(co => co.wait is WaitForEndOfFrame);
            Input.down.Clear();
            foreach (var d in doomed.Where(d => d.Value <= Time.time).ToList())
            {
                doomed.Remove(d);
                if (d.Key is GameObject go) DestroyNow(go);
                else if (d.Key is Component c && !c.destroyed) DestroyComponent(c);
            }
            LoadPending();
            frame++;
            inFrame = false;
        }

        static void Each(string message)
        {
            foreach (GameObject go in objects.ToList())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (mb.started && Live(mb)) CallIfPresent(mb, message, null);
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.isEnabled && mb.go.inWorld && mb.go.activeInHierarchy; }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                MonoBehaviour mb = startQueue[0];
                startQueue.RemoveAt(0);
                if (mb.started || !Live(mb)) continue;
                mb.started = true;
                CallIfPresent(mb, "Start", null);
            }
        }

        static void RunInvokes()
        {
            foreach (Timed t in invokes.Where(i => i.at <= Time.time).ToList())
            {
                if (t.owner.destroyed) { invokes.Remove(t); continue; }
                if (t.repeat > 0f) t.at += t.repeat; else invokes.Remove(t);
                Call(t.owner, t.method, null);
            }
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new Timed { owner = owner, method = method, at = Time.time + delay, repeat = repeat });
        }

        // ---- coroutines ------------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, name = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner && which(c)).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner.destroyed) { co.done = true; coroutines.Remove(co); }
                else if (!co.done && ready(co)) Step(co);
            }
        }

        static void Step(Coroutine co)
        {
            co.frame = frame;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    LogException(e, co.owner.GetType().Name + " coroutine");
                    co.stack.Clear();
                    moved = false;
                }
                if (!moved)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = current;
                if (current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        // ---- objects, lifecycle ----------------------------------------------------------------

        internal static void Register(GameObject go)
        {
            go.scene = sceneCount;
            objects.Add(go);
            if (building || !inFrame) asleep.Add(go);
            else go.inWorld = true;
        }

        static void WakeAsleep()
        {
            List<GameObject> batch = asleep.ToList();
            asleep.Clear();
            foreach (GameObject go in batch) go.inWorld = true;
            foreach (GameObject go in batch)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.go.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallIfPresent(mb, "Awake", null);
            }
            if (mb.isEnabled && !mb.notified && mb.go.activeInHierarchy && !mb.destroyed)
            {
                mb.notified = true;
                CallIfPresent(mb, "OnEnable", null);
                if (!mb.started) startQueue.Add(mb);
            }
        }

        static void Sleep(MonoBehaviour mb, bool stopCoroutines)
        {
            if (stopCoroutines) StopCoroutines(mb, c => true);
            if (!mb.notified) return;
            mb.notified = false;
            CallIfPresent(mb, "OnDisable", null);
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            if (!go.inWorld || was == go.activeInHierarchy) return;
            foreach (Transform t in go.transform.Hierarchy().ToList())
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (was) Sleep(mb, true); else if (t.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.go.inWorld || !mb.go.activeInHierarchy) return;
            if (mb.isEnabled) Wake(mb); else Sleep(mb, false);
        }

        internal static void Destroy(Object obj, float delay)
        {
            // A delay of zero queues the object for the end of the current frame, after LateUpdate
            // and the end-of-frame coroutines, unlike Unity, which destroys it before the frame is
            // rendered and so before WaitForEndOfFrame resumes.
            if (obj) doomed.Add(new KeyValuePair<Object, float>(obj, delay > 0f ? Time.time + delay : float.MinValue));
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            List<Transform> all = go.transform.Hierarchy().ToList();
            if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
            foreach (Transform t in all)
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>()) Sleep(mb, true);
            foreach (Transform t in all)
            {
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().Where(m => m.awoken)) CallIfPresent(mb, "OnDestroy", null);
                foreach (Component c in t.gameObject.components) c.destroyed = true;
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Sleep(mb, true);
                if (mb.awoken) CallIfPresent(mb, "OnDestroy", null);
            }
            c.destroyed = true;
            c.go.components.Remove(c);
        }

        // ---- Instantiate -----------------------------------------------------------------------

        internal static Object Copy(Object original, Action<Transform> place)
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyObject(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from) CopyFields(from, pair.Value, from.GetType(), map);
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            if (place != null) place(copy.transform);
            foreach (Transform t in copy.transform.Hierarchy()) Register(t.gameObject);
            // Awake and OnEnable run inside Instantiate only during a frame; during a scene build
            // or a host call they wait until the objects are next woken, unlike Unity, which runs
            // them before Instantiate returns.
            if (!building && inFrame) foreach (Transform t in copy.transform.Hierarchy().ToList())
                if (t.gameObject.activeInHierarchy) foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            return (Object)map[original];
        }

        static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, layer = source.layer, self = source.self };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                if (c is Behaviour b) ((Behaviour)copy).isEnabled = b.isEnabled;
                go.components.Add(copy);
                map[c] = copy;
            }
            if (parent != null) { go.transform.parentTransform = parent; parent.children.Add(go.transform); }
            foreach (Transform child in source.transform.children) CopyObject(child.gameObject, go.transform, map);
            return go;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(type)) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (value.GetType().IsDefined(typeof(SerializableAttribute), false) && value.GetType().Assembly != typeof(object).Assembly)
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, value.GetType(), map);
                return copy;
            }
            // A public or SerializeField field holding an object whose type is not Serializable
            // ends up sharing the original's object, unlike Unity, which does not serialize such a
            // field and leaves the clone with its own value.
            return value;
        }

        // ---- messages --------------------------------------------------------------------------

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[key] = found;
        }

        static void CallIfPresent(MonoBehaviour mb, string name, object[] args)
        {
            if (Method(mb.GetType(), name, args == null ? 0 : args.Length) != null) Call(mb, name, args == null ? null : args[0]);
        }

        internal static void Send(GameObject go, string name, object[] args, bool requireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Method(mb.GetType(), name, 1) ?? Method(mb.GetType(), name, 0);
                if (m == null) continue;
                received = true;
                Call(mb, name, args == null ? null : args[0]);
            }
            if (!received && requireReceiver) LogError("SendMessage " + name + " has no receiver!");
        }

        /// <summary>A physics message (OnTriggerEnter, OnCollisionEnter) to the object's scripts.</summary>
        internal static void Notify(GameObject go, string name, object arg)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && mb.awoken && Method(mb.GetType(), name, 1) != null) Call(mb, name, arg);
        }

        static void Guard(Action a, string where)
        {
            try { a(); } catch (Exception e) { LogException(e, where); }
        }

        // ---- scenes ----------------------------------------------------------------------------

        internal static void RequestLoad(string name, int index)
        {
            pending = scenes.FirstOrDefault(s => name != null ? s.name == name : s.index == index);
            if (pending == null) LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
        }

        static void LoadPending()
        {
            if (pending == null) return;
            SceneEntry next = pending;
            pending = null;
            foreach (GameObject go in objects.Where(o => o.transform.parentTransform == null && o.scene > KeptScene).ToList()) DestroyNow(go);
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            active = next;
            sceneCount++;
            building = true;
            try { next.builder(); }
            finally { building = false; }
            bool was = inFrame;
            inFrame = true;
            WakeAsleep();
            inFrame = was;
        }

        // ---- console ---------------------------------------------------------------------------

        internal static void Write(string line)
        {
            Log.Add(line);
            if (Echo) Console.WriteLine(line);
        }
        internal static void LogError(string message) { Write("Error: " + message); }
        internal static void LogException(Exception e, string where)
        {
            Write(e.GetType().Name + ": " + e.Message + "\n  at " + where);
        }
    }
}
