// Stand-in for Unity's scene loading and Application (no Unity on these machines): a load happens at
// the frame's end and the host lays out the scene's objects on sceneLoaded.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<string> buildScenes = new List<string>();
        static Scene active;
        static (int index, AsyncOperation op)? pending;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return active; }

        internal static void Reset()
        {
            sceneLoaded = null;
            active = default;
            pending = null;
            buildScenes.Clear();
        }

        static int IndexOf(string sceneName)
        {
            int i = buildScenes.IndexOf(sceneName);
            if (i < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            return i;
        }

        public static void LoadScene(string sceneName) { Request(IndexOf(sceneName), null); }
        public static void LoadScene(int sceneBuildIndex) { Request(sceneBuildIndex, null); }
        /// <summary>
        /// For a scene that is not in the build list, this still returns an operation that never
        /// finishes, where Unity returns null.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Request(IndexOf(sceneName), new AsyncOperation()); }

        static AsyncOperation Request(int index, AsyncOperation op)
        {
            if (index < 0 || index >= buildScenes.Count)
            {
                if (index >= buildScenes.Count) Debug.LogError("Scene with build index " + index + " couldn't be loaded: it is not in the build settings.");
                return op;
            }
            pending = (index, op);
            return op;
        }

        internal static void EndOfFrame()
        {
            if (pending == null) return;
            var (index, op) = pending.Value;
            if (op != null && !op.allowSceneActivation)
            {
                op.progress = 0.9f;
                return;
            }
            pending = null;
            Load(index);
            if (op != null)
            {
                op.progress = 1f;
                op.isDone = true;
            }
        }

        internal static void Load(int index)
        {
            foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null && !g.keptOnLoad && !g.isAsset).ToArray())
                Engine.DestroyNow(go);
            active = new Scene { name = buildScenes[index], buildIndex = index };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SceneManagement;

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public static class Application
    {
        internal static bool quitRequested;
        internal static readonly List<string> openedUrls = new List<string>();

        /// <summary>
        /// Always LinuxPlayer here, whatever the machine, while Unity reports the platform it runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        public static AsyncOperation LoadLevelAsync(string levelName) { return SceneManager.LoadSceneAsync(levelName); }
        /// <summary>
        /// The request is only recorded for the host, while Unity's player would shut down.
        /// </summary>
        public static void Quit() { quitRequested = true; }
        public static void OpenURL(string url) { openedUrls.Add(url); }
    }
}
