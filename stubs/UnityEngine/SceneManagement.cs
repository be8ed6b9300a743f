// Stand-in for the Unity engine: scene loading by build index; the load acts at the end of the frame.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Ignored in this stub; in Unity, false holds the load at progress 0.9.
        /// </summary>
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : 0.9f; } }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        static AsyncOperation pending;

        internal static void Clear() { sceneLoaded = null; pending = null; }
        internal static void Loaded(int index)
        {
            if (pending != null) { pending.isDone = true; pending = null; }
            if (sceneLoaded != null) sceneLoaded(new Scene { buildIndex = index }, LoadSceneMode.Single);
        }

        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.sceneIndex }; }
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            LoadScene(sceneBuildIndex);
            pending = new AsyncOperation();
            return pending;
        }
    }
}
