// Stand-in for UnityEngine.SceneManagement: scene loads go through Engine (end of frame; the host builds the scene).
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool IsValid() => !string.IsNullOrEmpty(name);
        public bool isLoaded => IsValid();
        public int buildIndex => -1;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        /// <summary>
        /// The mode is ignored in this stub, unlike Unity, where Additive keeps the scenes already
        /// loaded.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.RequestScene(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.RequestScene(sceneName);
            var op = new AsyncOperation();
            op.Finish();
            return op;
        }
    }
}
