// Stand-in for the Unity player loop: scenes, object life cycle, messages by reflection, frames,
// scaled time, Invoke, coroutines, input and destruction. The host (example/, tests) drives it
// through the public knobs of Engine; the game's scripts never call Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<Action> deviceAnswers = new List<Action>();
        static readonly HashSet<KeyCode> pressedNext = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressedNow = new HashSet<KeyCode>();
        static readonly List<MonoBehaviour> waking = new List<MonoBehaviour>();
        static string pendingScene;
        static bool building;
        internal static string activeScene = "";
        internal static int frame;

        /// <summary>What the scripts reported: messages with no method, exceptions, errors.</summary>
        public static readonly List<string> Reports = new List<string>();

        class InvokeCall { public MonoBehaviour target; public string method; public float at, repeat; }

        // ---- host knobs ----------------------------------------------------------------------

        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        /// <summary>Runs frames of dt seconds (unscaled); scaled time advances by dt x timeScale.</summary>
        public static void RunFrames(int count, float dt = 1f / 60f)
        {
            for (int i = 0; i < count; i++) Step(dt);
        }

        /// <summary>Runs frames of 1/60 s for that many unscaled seconds.</summary>
        public static void RunSeconds(float seconds) => RunFrames((int)Math.Round(seconds * 60f));

        /// <summary>The key reads as pressed in the next frame.</summary>
        public static void Press(KeyCode key) => pressedNext.Add(key);

        /// <summary>Loads a scene at once, as the player does at start.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = name;
            ProcessSceneLoad();
        }

        /// <summary>Sends OnApplicationPause to every active script.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var mb in ActiveBehaviours()) Send(mb, "OnApplicationPause", paused);
        }

        /// <summary>Makes an object and its children a prefab: an asset outside the scene.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            objects.Remove(go);
            foreach (var t in go.GetComponentsInChildren<Transform>(true)) objects.Remove(t.gameObject);
            return go;
        }

        /// <summary>Forgets everything: objects, scenes, time, preferences in memory, device state.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) MarkDestroyed(go);
            objects.Clear(); kept.Clear(); builders.Clear(); invokes.Clear(); coroutines.Clear();
            destroyQueue.Clear(); deviceAnswers.Clear(); pressedNext.Clear(); pressedNow.Clear(); waking.Clear(); Reports.Clear();
            pendingScene = null; building = false; activeScene = ""; frame = 0;
            Time.Reset();
            Device.Reset();
            PlayerPrefs.Reload();
            Physics2D.Reset();
            DG.Tweening.DOTween.KillAll();
            UnityEngine.EventSystems.EventSystem.current = new UnityEngine.EventSystems.EventSystem();
        }

        public static IEnumerable<GameObject> SceneObjects => objects.Where(o => !o.destroyed);

        /// <summary>A device's answer (a picker's result), run on the next frame after Start.</summary>
        internal static void NextFrame(Action answer) => deviceAnswers.Add(answer);

        // ---- the frame -----------------------------------------------------------------------

        static void Step(float dt)
        {
            ProcessSceneLoad();
            frame++;
            Time.Advance(dt);
            pressedNow.Clear();
            pressedNow.UnionWith(pressedNext);
            pressedNext.Clear();

            foreach (var mb in ActiveBehaviours().Where(b => !b.started).ToList())
            {
                if (!mb.isActiveAndEnabled || mb.destroyed) continue;
                mb.started = true;
                Send(mb, "Start");
            }
            var answers = deviceAnswers.ToList();
            deviceAnswers.Clear();
            answers.ForEach(a => a());
            // Physics2D.Simulate runs exactly once per frame with the scaled frame time. Unity
            // instead runs its fixed steps zero or more times per frame, each of fixedDeltaTime.
            Physics2D.Simulate(Time.deltaTime);
            // Update is the only per-frame message this loop sends. Unity also sends LateUpdate
            // after the animators, and this loop never sends it.
            foreach (var mb in ActiveBehaviours().ToList())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Send(mb, "Update");

            RunInvokes();
            RunCoroutines(false);
            DG.Tweening.DOTween.Tick(Time.deltaTime, Time.unscaledDeltaTime);
            Animator.TickAll(Time.deltaTime);
            RunCoroutines(true);
            RunDestroyQueue();
            pressedNow.Clear();
        }

        internal static IEnumerable<MonoBehaviour> ActiveBehaviours() =>
            objects.ToList().Where(o => !o.destroyed && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>().Where(c => c.enabled && !c.destroyed));

        // ---- scenes and life cycle -----------------------------------------------------------

        internal static void RequestScene(string name) => pendingScene = name;

        static void ProcessSceneLoad()
        {
            while (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                if (!builders.TryGetValue(name, out var builder))
                {
                    Report($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
                    return;
                }
                foreach (var go in objects.ToList())
                    if (!go.destroyed && go.transform.parent == null && !kept.Contains(go)) MarkDestroyed(go);
                objects.RemoveAll(o => o.destroyed);
                activeScene = name;
                building = true;
                int first = objects.Count;
                try { builder(); }
                finally { building = false; }
                foreach (var go in objects.Skip(first).ToList()) Wake(go, false);
                RunDestroyQueue();
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && !building && !IsPrefab(c.gameObject) && objects.Contains(c.gameObject) && c.gameObject.activeInHierarchy)
                WakeBehaviour(mb);
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go == null) return;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            kept.Add(go);
        }

        static bool IsPrefab(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent) if (t.gameObject.isPrefab) return true;
            return false;
        }

        internal static void ActiveChanged(GameObject go)
        {
            if (building || IsPrefab(go)) return;
            Wake(go, true);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            // Only enabling is handled, here and in ActiveChanged. Disabling a script or
            // deactivating its object sends no OnDisable, which Unity would send.
            if (b is MonoBehaviour mb && !building && !IsPrefab(b.gameObject) && b.gameObject.activeInHierarchy && b.enabled)
                WakeBehaviour(mb);
        }

        /// <summary>Awake and OnEnable for the object and its children that are active; coroutines stop on those that are not.</summary>
        static void Wake(GameObject go, bool stopInactive)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy)
            {
                foreach (var c in go.components.ToList())
                    if (c is MonoBehaviour mb && mb.enabled) WakeBehaviour(mb);
                    else if (c is Animator a) a.Restart();
            }
            else if (stopInactive)
            {
                coroutines.RemoveAll(c => c.owner.gameObject == go);
            }
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject, stopInactive);
        }

        static void WakeBehaviour(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (!mb.destroyed && mb.isActiveAndEnabled) Send(mb, "OnEnable");
        }

        internal static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (var go in objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match) return go;
            }
            return null;
        }

        // ---- destruction and copies ------------------------------------------------------------

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            destroyQueue.Add((obj, Time.time + t));
        }

        static void RunDestroyQueue()
        {
            foreach (var item in destroyQueue.ToList())
            {
                if (item.at > Time.time) continue;
                // No message reaches the scripts being destroyed, here or in MarkDestroyed.
                // Unity's OnDisable and OnDestroy never run in this stub; the objects are only
                // flagged and dropped.
                destroyQueue.Remove(item);
                if (item.obj is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
                else if (item.obj is GameObject go && !go.destroyed)
                {
                    go.transform.parent?.children.Remove(go.transform);
                    MarkDestroyed(go);
                }
                else item.obj.destroyed = true;
            }
            objects.RemoveAll(o => o.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.target.destroyed);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            kept.Remove(go);
            foreach (var c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static Object Instantiate(Object original, Vector3 position)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (var o in map.Values.OfType<Component>().ToList()) Remap(o, map);
            copy.name = source.name + "(Clone)";
            copy.transform.parentField = null;
            copy.transform.position = position;
            foreach (var go in map.Values.OfType<GameObject>()) objects.Add(go);
            if (!building && !IsPrefab(copy)) Wake(copy, false);
            return original is Component ? map[original] : copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(true) { name = source.name, activeSelfField = source.activeSelfField };
            map[source] = copy;
            copy.components = new List<Component>();
            foreach (var c in source.components)
            {
                var cc = (Component)c.CloneRaw();
                cc.owner = copy;
                if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                cc.OnCloned();
                copy.components.Add(cc);
                map[c] = cc;
            }
            var t = copy.transform;
            t.children = new List<Transform>();
            foreach (Transform child in source.transform.children)
            {
                var childCopy = CloneTree(child.gameObject, map).transform;
                childCopy.parentField = t;
                t.children.Add(childCopy);
            }
            return copy;
        }

        /// <summary>References inside the copied hierarchy point at the copies, as Unity's Instantiate does.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.Name == "parentField" || f.Name == "children") continue;
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                    else if (v is Array arr && !f.FieldType.GetElementType().IsPrimitive)
                    {
                        var copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
                    {
                        var copy = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (var e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out var m) ? m : e);
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        // ---- messages ------------------------------------------------------------------------

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= argCount);
            return methods[(type, name, argCount)] = m;
        }

        internal static bool Has(MonoBehaviour mb, string name) => FindMethod(mb.GetType(), name, 1) != null;

        /// <summary>Calls the message on the script if it has it, reporting what the script throws.</summary>
        internal static object Send(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return null;
            return Call(mb, m, args.Take(m.GetParameters().Length).ToArray());
        }

        /// <summary>Calls a method that must exist (Invoke, StartCoroutine by name, animation events).</summary>
        internal static object SendRequired(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null)
            {
                Report($"Trying to call method {mb.GetType().Name}.{name} that does not exist");
                return null;
            }
            return Call(mb, m, args.Take(m.GetParameters().Length).ToArray());
        }

        static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { ReportException(e.InnerException); return null; }
        }

        internal static void ReportException(Exception e)
        {
            Report(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Report(string message)
        {
            Reports.Add(message);
            Console.Error.WriteLine("[error] " + message);
        }

        // ---- Invoke --------------------------------------------------------------------------

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) =>
            invokes.Add(new InvokeCall { target = mb, method = method, at = Time.time + time, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour mb, string method) =>
            invokes.RemoveAll(i => i.target == (object)mb && i.method == method);

        static void RunInvokes()
        {
            foreach (var call in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(call)) continue;
                if (call.target.destroyed) { invokes.Remove(call); continue; }
                if (call.repeat > 0) call.at += call.repeat; else invokes.Remove(call);
                SendRequired(call.target, call.method);
            }
        }

        // ---- coroutines ----------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour mb, string methodName)
        {
            var routine = SendRequired(mb, methodName) as IEnumerator;
            return routine == null ? null : StartCoroutine(mb, routine, methodName);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName = null)
        {
            var c = new Coroutine(mb, routine, methodName);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb, string methodName)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)mb && c.methodName == methodName).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.owner.destroyed) { coroutines.Remove(c); continue; }
                if (c.endOfFrame != endOfFrame) continue;
                if (c.resumeFrame > frame || c.resumeAt > Time.time) continue;
                if (c.waitFor != null && !c.waitFor.done) continue;
                Advance(c);
            }
        }

        /// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
        static void Advance(Coroutine c)
        {
            c.endOfFrame = false; c.resumeAt = 0; c.waitFor = null;
            while (true)
            {
                if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); return; }
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { ReportException(e); c.done = true; coroutines.Remove(c); return; }
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                c.resumeFrame = frame + 1;
                switch (y)
                {
                    case WaitForSeconds w: c.resumeAt = Time.time + w.seconds; return;
                    // The coroutine resumes in this same frame, right after the tweens and
                    // animators have ticked. In Unity it resumes after rendering, but nothing is
                    // rendered here.
                    case WaitForEndOfFrame _: c.endOfFrame = true; c.resumeFrame = frame; return;
                    case Coroutine other: c.waitFor = other; return;
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    default: return;
                }
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, endOfFrame;
        internal int resumeFrame;
        internal float resumeAt;
        internal Coroutine waitFor;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner; this.methodName = methodName;
            stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Time
    {
        static float timeScaleField = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale { get => timeScaleField; set => timeScaleField = Math.Max(0f, value); }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScaleField;
            time += deltaTime;
        }
        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = 0;
            timeScaleField = 1f;
        }
    }

    /// <summary>
    /// Only these two keys exist here, while Unity's KeyCode has many more.
    /// </summary>
    public enum KeyCode { Escape, Mouse0 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.pressedNow.Contains(key);
    }
}
