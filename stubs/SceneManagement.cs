// Stand-in for Unity scene management (UnityEngine.SceneManagement, UnityEngine.AsyncOperation): loads the scenes registered with the host.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Host.LoadScene(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.LoadSceneAsync(sceneName);
        /// <summary>Only Single mode is supported.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Host.LoadSceneAsync(sceneName);
    }
}

namespace UnityEngine
{
    /// <summary>progress is 0.9 until the load is done (end of the first frame in which allowSceneActivation is true), then 1.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0.9f;
    }
}
