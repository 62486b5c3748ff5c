// Stand-in for Unity's scene manager: unloads the scene and prints the load; the host builds the new one.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.Unload();
            Engine.Trace($"LoadScene {sceneName}");
        }
    }
}
