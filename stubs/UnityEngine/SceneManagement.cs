// Stand-in for UnityEngine.SceneManagement: a load takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Player.sceneToLoad = sceneName;
    }
}
