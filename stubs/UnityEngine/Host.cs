// Stand-in for the Unity engine: the player loop, scene loading, object lifetime, messages and
// coroutines. Host is the stand-in's own class, not an engine type: the host program (stubs/Player)
// and the tests drive the engine through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives a simulated engine for the host program and the tests. Frame runs one pass of the
    /// player loop: Start calls, then fixed steps with physics and fixed-step coroutines, mouse
    /// messages, Update, coroutines, animation, LateUpdate, post-render, the GUI events, and last
    /// any scene load requested during the frame. Messages are looked up by reflection once per
    /// behaviour type and invoked through Send, which reports exceptions and starts a coroutine for
    /// each IEnumerator result. Components added while a scene is built or an object is cloned are
    /// queued and awoken together afterwards. Destroys wait for set points in the frame, and
    /// Compact then drops destroyed objects and finished coroutines.
    /// </summary>
    public static class Host
    {
        #region Host members

        /// <summary>Every line the engine printed: scene loads, logs, sounds and exceptions.</summary>
        public static readonly List<string> Logs = new List<string>();
        /// <summary>Exceptions the game's messages threw; the loop logs them and goes on, as the engine does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>The GUI draws of the last frame's Repaint, one line each.</summary>
        public static List<string> DrawList { get; private set; } = new List<string>();
        /// <summary>When set, each printed line also goes to standard output.</summary>
        public static bool Echo;
        public static int FrameCount { get; private set; }

        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();

        /// <summary>Registers a scene builder; the level index is the order of registration.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static IEnumerable<string> SceneNames { get { return scenes.Select(s => s.Key); } }

        /// <summary>Loads a scene at once, as the player does with its first scene.</summary>
        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0) throw new ArgumentException("No scene named " + name);
            Load(index);
        }

        /// <summary>Empties the engine: scene, assets, time, input and preferences in memory.</summary>
        public static void Reset()
        {
            foreach (var go in sceneObjects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            sceneObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            awakeQueue.Clear();
            pendingLoad = -1;
            pendingOperation = null;
            loadedLevel = -1;
            AudioListener.volume = 1f;
            Logs.Clear();
            Exceptions.Clear();
            DrawList = new List<string>();
            FrameCount = 0;
            fixedSteps = 0;
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Physics.Reset();
            GUI.Reset();
            GUIElement.Reset();
            Random.Seed(1);
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            FrameCount++;
            Time.BeginFrame();
            RunStarts();
            while (Time.NextFixedStep())
            {
                fixedSteps++;
                ForEachBehaviour(m => m.FixedUpdate);
                Physics.Step(Time.fixedDeltaTime);
                ResumeCoroutines(true);
                Time.EndFixedStep();
                ProcessDestroys();
                RunStarts();
            }
            GUITexture.SendMouseMessages();
            ForEachBehaviour(m => m.Update);
            ResumeCoroutines(false);
            Animation.Advance(Time.deltaTime);
            ProcessDestroys();
            ForEachBehaviour(m => m.LateUpdate);
            ProcessDestroys();
            foreach (var mb in Active().Where(b => b.go.GetComponent<Camera>() != null))
                Send(mb, Messages.Of(mb).OnPostRender);
            GUI.RunEvents(Active().Where(b => Messages.Of(b).OnGUI != null).ToList(),
                b => Send(b, Messages.Of(b).OnGUI));
            DrawList = GUI.TakeDrawList();
            ProcessDestroys();
            Input.EndFrame();
            Compact();
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                Load(index);
                if (pendingOperation != null) pendingOperation.done = true;
                pendingOperation = null;
            }
        }

        #endregion

        internal static void Print(string line)
        {
            Logs.Add(line);
            if (Echo) System.Console.WriteLine(line);
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions.Add(e);
            string where = (e.StackTrace ?? string.Empty).Split('\n').FirstOrDefault()?.Trim();
            Print("[exception] " + e.GetType().Name + ": " + e.Message + " " + where);
        }

        #region Objects

        static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Component> awakeQueue = new List<Component>();
        static int deferAwake;
        static bool assetMode;

        internal static IEnumerable<GameObject> SceneObjects() { return sceneObjects.Where(o => !o.destroyed); }

        internal static IEnumerable<T> SceneComponents<T>() where T : Component
        {
            return sceneObjects.Where(o => !o.destroyed).SelectMany(o => o.components).Where(c => !c.destroyed).OfType<T>();
        }

        /// <summary>Runs make as the editor makes assets: its game objects stay outside the scene.</summary>
        internal static Object MakeAsset(Func<Object> make)
        {
            bool was = assetMode;
            assetMode = true;
            try { return make(); }
            finally { assetMode = was; }
        }

        internal static void Created(GameObject go)
        {
            go.inScene = !assetMode;
            if (go.inScene) sceneObjects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (!c.go.inScene) return;
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (deferAwake > 0) awakeQueue.Add(c);
            else Awake(c);
        }

        static void Awake(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                mb.awoken = true;
                Send(mb, Messages.Of(mb).Awake);
                if (mb.enabled && !mb.destroyed) Send(mb, Messages.Of(mb).OnEnable);
            }
            else if (c is AudioSource source) source.Wake();
        }

        static void FlushAwake()
        {
            var queue = awakeQueue.ToList();
            awakeQueue.Clear();
            foreach (var c in queue) Awake(c);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                Send(mb, b.enabled ? Messages.Of(mb).OnEnable : Messages.Of(mb).OnDisable);
        }

        internal static void Destroy(Object obj, bool immediate)
        {
            if ((object)obj == null || obj.destroyed) return;
            // Destroying a Transform is silently ignored here, while Unity logs an error.
            if (obj is Transform) return;
            if (immediate) DestroyNow(obj);
            else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                var obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.go);
                foreach (var c in go.components.ToArray()) DestroyComponent(c);
                go.transform.SetParent(null);
                go.destroyed = true;
            }
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            // Only OnDisable is sent here; this stub never sends OnDestroy, which Unity sends to
            // each awoken behaviour it destroys.
            if (c is MonoBehaviour mb && mb.awoken && mb.enabled)
                Send(mb, Messages.Of(mb).OnDisable);
            c.destroyed = true;
            if (!(c is Transform)) c.go.components.Remove(c);
        }

        static void Compact()
        {
            sceneObjects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(r => r.done || r.owner.destroyed);
        }

        /// <summary>
        /// Copies a game object with its children and components: serialized field values are copied
        /// and references to objects inside the copy point at the copy's own.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            deferAwake++;
            GameObject copy;
            try
            {
                copy = CloneHierarchy(original, null, map);
                copy.name = original.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform))
                        Serializer.CopyFields(from, (Component)pair.Value, map);
            }
            finally { deferAwake--; }
            if (deferAwake == 0) FlushAwake();
            return copy;
        }

        static GameObject CloneHierarchy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            copy.tag = original.tag;
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotationInternal = original.transform.localRotationInternal;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.ToArray())
                if (!(c is Transform) && !c.destroyed) map[c] = copy.AddComponent(c.GetType());
            foreach (var child in original.transform.children.ToArray())
                if (!child.destroyed) CloneHierarchy(child.go, copy.transform, map);
            return copy;
        }

        #endregion

        #region Scenes

        static int loadedLevel = -1;
        static int pendingLoad = -1;
        static AsyncOperation pendingOperation;

        internal static int LoadedLevel { get { return loadedLevel; } }

        internal static void RequestLoad(string name, AsyncOperation operation)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            RequestLoad(index, operation);
        }

        internal static void RequestLoad(int index, AsyncOperation operation)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingLoad = index;
            pendingOperation = operation;
        }

        static void Load(int index)
        {
            ProcessDestroys();
            foreach (var go in sceneObjects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            Compact();
            loadedLevel = index;
            Print("[scene] " + scenes[index].Key);
            deferAwake++;
            try { scenes[index].Value(); }
            finally { deferAwake--; }
            FlushAwake();
        }

        #endregion

        #region Messages

        static IEnumerable<MonoBehaviour> Active()
        {
            return behaviours.ToArray().Where(b => !b.destroyed && b.enabled && b.started);
        }

        static void ForEachBehaviour(Func<Messages, MethodInfo> message)
        {
            foreach (var mb in Active())
            {
                var m = message(Messages.Of(mb));
                if (m != null && !mb.destroyed && mb.enabled) Send(mb, m);
            }
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (var mb in behaviours.ToArray())
                {
                    if (mb.destroyed || !mb.awoken || mb.started || !mb.enabled) continue;
                    mb.started = true;
                    any = true;
                    Send(mb, Messages.Of(mb).Start);
                }
            }
        }

        /// <summary>Sends a message to each behaviour of the object, enabled or not, as trigger messages go.</summary>
        internal static void SendToObject(GameObject go, Func<Messages, MethodInfo> message, object argument)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed && mb.awoken) Send(mb, message(Messages.Of(mb)), argument);
        }

        internal static void Send(MonoBehaviour mb, MethodInfo m, object argument = null)
        {
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { argument });
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal sealed class Messages
        {
            static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();

            /// <summary>
            /// Only these messages are looked up, so others that Unity sends, such as OnDestroy,
            /// OnCollisionEnter or OnTriggerStay, are never called here.
            /// </summary>
            public MethodInfo Awake, Start, Update, FixedUpdate, LateUpdate, OnGUI, OnPostRender, OnEnable, OnDisable,
                OnTriggerEnter, OnTriggerExit, OnMouseDown, OnMouseUp, OnMouseEnter, OnMouseExit;

            public static Messages Of(MonoBehaviour mb)
            {
                Type type = mb.GetType();
                if (!cache.TryGetValue(type, out var messages))
                {
                    messages = new Messages();
                    foreach (var field in typeof(Messages).GetFields())
                        field.SetValue(messages, Find(type, field.Name, field.Name.StartsWith("OnTrigger") ? 1 : 0));
                    cache[type] = messages;
                }
                return messages;
            }

            static MethodInfo Find(Type type, string name, int parameters)
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    var m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(x => x.Name == name && !x.IsAbstract && x.GetParameters().Length == parameters);
                    if (m != null) return m;
                }
                return null;
            }
        }

        #endregion

        #region Coroutines

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static int fixedSteps;

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (c.done) return;
            if (c.owner.destroyed) { c.done = true; return; }
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                foreach (var waiter in coroutines.Where(w => !w.done && w.waitOn == c).ToArray())
                    Step(waiter);
                return;
            }
            c.waitOn = c.routine.Current;
            c.yieldFrame = FrameCount;
            c.yieldFixedStep = fixedSteps;
            c.yieldTime = Time.time;
        }

        static void ResumeCoroutines(bool fixedStep)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed) continue;
                object w = c.waitOn;
                bool ready;
                if (w is WaitForFixedUpdate) ready = fixedStep && fixedSteps > c.yieldFixedStep;
                else if (fixedStep) ready = false;
                else if (w is WaitForSeconds s) ready = Time.time >= c.yieldTime + s.seconds - 1e-4f;
                else if (w is Coroutine inner) ready = inner.done;
                else if (w is AsyncOperation op) ready = op.done;
                else ready = FrameCount > c.yieldFrame;
                if (ready) Step(c);
            }
        }

        #endregion
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitOn;
        internal int yieldFrame;
        internal int yieldFixedStep;
        internal float yieldTime;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
    }
}
