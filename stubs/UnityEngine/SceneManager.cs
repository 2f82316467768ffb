// Stand-in of the Unity engine's API (UnityEngine.SceneManagement), for running this client without Unity.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { UnityStandIn.RequestScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return UnityStandIn.RequestScene(sceneName); }
    }
}
