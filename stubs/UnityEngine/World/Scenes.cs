// Stand-in for the engine: scenes without scene files (loading renames the active scene and clears its objects).
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        public const string DefaultSceneName = "Game";
        private static string activeName = DefaultSceneName;

        /// <summary>Host side: names the scene the game starts in.</summary>
        public static void SetActiveSceneName(string name) => activeName = name;

        public static Scene GetActiveScene() => new Scene(activeName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            ClearScene();
            activeName = sceneName;
            return new AsyncOperation();
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (scene.name != activeName) return null;
            ClearScene();
            return new AsyncOperation();
        }

        // Destroys every root (with its children) not kept by DontDestroyOnLoad.
        private static void ClearScene()
        {
            foreach (GameObject go in GameObject.SceneObjects.Where(go => go.transform.parent == null && !go.keepOnLoad).ToList())
                Object.Destroy(go);
        }

        internal static void Reset() => activeName = DefaultSceneName;
    }
}
