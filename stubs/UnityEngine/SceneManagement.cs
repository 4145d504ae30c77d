// A stand-in for the Unity engine: scene loads, carried out at the end of the frame by the host's Engine.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public class AsyncOperation { }

    public static class SceneManager
    {
        internal static Scene active;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
            return new AsyncOperation();
        }

        public static Scene GetActiveScene() => active;
    }
}
