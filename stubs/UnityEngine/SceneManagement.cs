// Stand-in for UnityEngine.SceneManagement: a load takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (Player.Scenes.ContainsKey(sceneName)) Player.sceneToLoad = sceneName;
            else Player.Print($"Error: Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
        }
    }
}
