// Part of the engine stand-in: the player loop. It keeps the scene's objects and runs Unity's
// messages in Unity's order each frame (Start, FixedUpdate, physics, Update, Invoke, coroutines,
// LateUpdate, end of frame, destroys), and loads scenes through the host's scene table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static int assetMode;
        static int buildDepth;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Component> built = new List<Component>();
        static readonly Stack<int> buildStarts = new Stack<int>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour target, string method, float due, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly FrameScheduler scheduler = new FrameScheduler();

        /// <summary>The host's scene table: what builds the named scene's objects, null for an unknown scene.</summary>
        public static Func<string, Action> SceneTable;
        /// <summary>The host's prefab table: what builds the named prefab, null when it has none.</summary>
        public static Func<string, Action<GameObject>> PrefabTable;
        public static int FrameCount { get; private set; }

        internal static void Register(GameObject go)
        {
            if (!go.isAsset) objects.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(o => !o.destroyed).ToArray();
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                // For Object this yields only GameObjects, while Unity's FindObjectsOfType with
                // typeof(Object) also returns components and loaded assets.
                if (type == typeof(GameObject) || type == typeof(Object)) { yield return go; continue; }
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b && !c.gameObject.isAsset) behaviours.Add(b);
            // Serialized values get Unity's defaults at once; references get blank objects at the
            // end of a scene or prefab build, and stay null for a component added at run time.
            Serializer.FillDefaults(new List<Component> { c }, false);
            if (buildDepth > 0) built.Add(c);
            else RefreshActivation(c.gameObject);
        }

        // --- building: scene and prefab tables, Instantiate ---

        /// <summary>Starts building objects whose messages wait until EndBuild (scene or prefab table).</summary>
        public static void BeginBuild(bool asAsset)
        {
            buildDepth++;
            buildStarts.Push(built.Count);
            if (asAsset) assetMode++;
        }

        /// <summary>Gives serialized fields Unity's defaults, then wakes what was built.</summary>
        public static void EndBuild(bool asAsset, bool fillDefaults)
        {
            // A build nested in another (a prefab that a scene builder loads) fills only its own.
            int start = buildStarts.Pop();
            List<Component> list = built.Skip(start).ToList();
            if (fillDefaults) Serializer.FillDefaults(list);
            if (asAsset)
            {
                built.RemoveRange(start, built.Count - start);
                assetMode--;
            }
            if (--buildDepth > 0) return;
            List<Component> all = built.ToList();
            built.Clear();
            foreach (GameObject go in all.Select(c => c.gameObject).Distinct().ToList())
                RefreshActivation(go);
        }

        // --- activation ---

        internal static void RefreshActivation(GameObject go)
        {
            if (buildDepth > 0 || go.isAsset || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b) RefreshBehaviour(b);
            foreach (Transform child in go.transform.children.ToArray())
                RefreshActivation(child.gameObject);
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            GameObject go = b.gameObjectValue;
            if (buildDepth > 0 || go == null || go.isAsset || b.destroyed) return;
            bool active = go.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Messages.Send(b, "Awake");
                if (b.destroyed || go.destroyed) return;
            }
            bool want = active && b.enabledValue && b.awoken;
            if (want == b.enabledState) return;
            b.enabledState = want;
            if (!active) StopCoroutines(b as MonoBehaviour, c => true);
            Messages.Send(b, want ? "OnEnable" : "OnDisable");
        }

        // --- the frame ---

        /// <summary>Runs one frame; task continuations queued by the frame run on this loop.</summary>
        public static void Step()
        {
            try
            {
                RunOnMainLoop(Frame);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>Runs a frame, or the host's input (a tap, a call), on this loop, so the tasks it starts continue here too; rethrows what it throws with its own stack.</summary>
        public static void RunOnMainLoop(Action action)
        {
            Task task = new Task(action);
            task.RunSynchronously(scheduler);
            if (task.IsFaulted) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(task.Exception.InnerException).Throw();
        }

        static void Frame()
        {
            RunStarts();
            // FixedUpdate and one physics step run exactly once per frame, stepped by
            // Time.deltaTime; Unity runs them zero or more times per frame on the fixed timestep.
            ForEachEnabled("FixedUpdate");
            Physics2D.Simulate(Time.deltaTime);
            ForEachEnabled("Update");
            RunInvokes();
            RunCoroutines(false);
            ForEachEnabled("LateUpdate");
            scheduler.RunPending();
            RunCoroutines(true);
            RunDestroys(false);
            SceneManager.RunPendingLoad();
            Time.Advance();
            FrameCount++;
        }

        /// <summary>Runs the continuations that tasks scheduled on the main loop.</summary>
        public static TaskScheduler MainThreadScheduler
        {
            get { return scheduler; }
        }

        static void RunStarts()
        {
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.started || b.destroyed || !b.enabledState) continue;
                b.started = true;
                Messages.Send(b, "Start");
            }
        }

        static void ForEachEnabled(string message)
        {
            RunStarts();
            foreach (Behaviour b in behaviours.ToArray())
                if (!b.destroyed && b.enabledState && b.started && b is MonoBehaviour) Messages.Send(b, message);
        }

        // --- coroutines ---

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            Coroutine c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return c;
            }
            coroutines.Add(c);
            // The coroutine joins the list before its first step, so one started during Update
            // that yields null is resumed by RunCoroutines in that same frame; Unity resumes it in
            // the next frame.
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (ReferenceEquals(c.owner, owner) && which(c)) { c.done = true; coroutines.Remove(c); }
        }

        static bool Waiting(Coroutine c, bool endOfFrame)
        {
            object w = c.waitingFor;
            if (w is WaitForEndOfFrame) return !endOfFrame;
            if (endOfFrame) return true;
            if (w is WaitForSeconds) return Time.time < c.resumeAt;
            if (w is Coroutine other) return !other.done;
            if (w is AsyncOperation op) return !op.isDone;
            // Waiting for a Task is this stub's own; Unity treats a yielded Task like any unknown
            // object and resumes the coroutine in the next frame.
            if (w is Task task) return !task.IsCompleted;
            // WaitForFixedUpdate falls through to here, so it resumes in the next coroutine pass
            // after Update, not after the physics step as in Unity.
            return false;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || Waiting(c, endOfFrame)) continue;
                Advance(c);
            }
        }

        static void Advance(Coroutine c)
        {
            c.waitingFor = null;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    c.stack.Clear();
                    break;
                }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    c.stack.Push(nested);
                    continue;
                }
                if (y is CustomYieldInstruction custom)
                {
                    if (!custom.keepWaiting) continue;
                    c.stack.Push(custom);
                    return;
                }
                if (y is WaitForSeconds wait) c.resumeAt = Time.time + wait.seconds;
                c.waitingFor = y;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        // --- Invoke ---

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
        {
            invokes.Add((target, method, Time.time + time, rate));
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.target, target) && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Any(i => ReferenceEquals(i.target, target) && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.due > Time.time || !invokes.Contains(i)) continue;
                invokes.Remove(i);
                if (i.target.destroyed) continue;
                if (i.rate >= 0) invokes.Add((i.target, i.method, i.due + Math.Max(i.rate, 0.0001f), i.rate));
                if (!i.target.gameObject.activeInHierarchy) continue;
                if (!Messages.Send(i.target, i.method))
                    Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        // --- destroy ---

        internal static void ScheduleDestroy(Object obj, float due)
        {
            destroys.Add((obj, due));
        }

        static void RunDestroys(bool all)
        {
            foreach (var d in destroys.ToArray())
            {
                if (!all && d.due > Time.time) continue;
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                // A Transform lands here and is only flagged destroyed; Unity refuses to destroy a
                // Transform and logs an error instead.
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.enabledState)
                {
                    b.enabledState = false;
                    Messages.Send(b, "OnDisable");
                }
                StopCoroutines(b as MonoBehaviour, x => true);
                CancelInvoke(b as MonoBehaviour, null);
                if (b.awoken) Messages.Send(b, "OnDestroy");
                behaviours.Remove(b);
            }
            Physics2D.Forget(c);
            c.destroyed = true;
        }

        /// <summary>Destroys every root object that is not kept with DontDestroyOnLoad.</summary>
        internal static void ClearScene()
        {
            foreach (GameObject go in SceneObjects().Where(o => o.transform.parent == null && !o.persistent).ToList())
                DestroyNow(go);
            destroys.RemoveAll(d => d.obj.destroyed);
        }

        /// <summary>Sends a message to every active behaviour (OnApplicationPause, OnApplicationQuit).</summary>
        public static void Broadcast(string message, object arg)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (!b.destroyed && b.gameObject.activeInHierarchy) Messages.Send(b, message, arg);
        }

        sealed class FrameScheduler : TaskScheduler
        {
            readonly List<Task> pending = new List<Task>();
            readonly int mainThread = System.Threading.Thread.CurrentThread.ManagedThreadId;

            protected override void QueueTask(Task task)
            {
                lock (pending) pending.Add(task);
            }

            protected override bool TryExecuteTaskInline(Task task, bool previouslyQueued)
            {
                return System.Threading.Thread.CurrentThread.ManagedThreadId == mainThread && TryExecuteTask(task);
            }

            protected override IEnumerable<Task> GetScheduledTasks()
            {
                lock (pending) return pending.ToArray();
            }

            public void RunPending()
            {
                Task[] tasks;
                lock (pending)
                {
                    tasks = pending.ToArray();
                    pending.Clear();
                }
                foreach (Task t in tasks) TryExecuteTask(t);
            }
        }
    }
}
