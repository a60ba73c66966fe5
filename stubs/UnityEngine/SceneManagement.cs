// Stand-in for Unity's UnityEngine.SceneManagement: scenes come from the host's scene table
// (EngineLoop.SceneTable); loading destroys what is not DontDestroyOnLoad, then builds the scene.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal float progressValue;
        internal bool done;
        public bool allowSceneActivation = true;

        public bool isDone
        {
            get { return done; }
        }

        public float progress
        {
            get { return progressValue; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal string sceneName;

        public string name
        {
            get { return sceneName; }
        }
    }

    public static class SceneManager
    {
        static Scene active;
        static string pending;
        static AsyncOperation pendingOperation;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
            pendingOperation = null;
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // The mode is dropped, so an Additive load replaces the scene like Single, unlike
            // Unity, which keeps the loaded scenes and adds the new one.
            LoadScene(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            // Additive is ignored here too: the async load also replaces the current scene.
            return LoadSceneAsync(sceneName);
        }

        /// <summary>Called by the loop at the end of a frame; an async load takes a few frames.</summary>
        internal static void RunPendingLoad()
        {
            if (pending == null) return;
            AsyncOperation op = pendingOperation;
            if (op != null && op.progressValue < 0.9f)
            {
                op.progressValue = Math.Min(0.9f, op.progressValue + 0.3f);
                return;
            }
            if (op != null && !op.allowSceneActivation) return;
            string name = pending;
            pending = null;
            pendingOperation = null;
            Load(name);
            if (op != null)
            {
                op.progressValue = 1f;
                op.done = true;
            }
        }

        /// <summary>Builds a scene now (the host's start, and pending loads).</summary>
        public static bool Load(string sceneName)
        {
            Action build = EngineLoop.SceneTable == null ? null : EngineLoop.SceneTable(sceneName);
            if (build == null)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it is not in the scene table.");
                return false;
            }
            EngineLoop.ClearScene();
            active = new Scene { sceneName = sceneName };
            EngineLoop.BeginBuild(false);
            build();
            EngineLoop.EndBuild(false, true);
            return true;
        }
    }
}
