// Stand-in for the Unity engine (UnityEngine.SceneManagement): scene switching through the host's
// registered scene builders. Written from the game's calls and Unity's public API.
using UnityHost;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName, null);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.RequestScene(sceneName, operation);
            return operation;
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveSceneName };
    }
}
