// Stand-in for Unity's scene manager: unloads the scene and records the new one; the host builds it.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string current = "";
        public static string Loaded => current;
        public static void LoadScene(string sceneName)
        {
            Engine.Unload();
            current = sceneName;
            Engine.Trace($"LoadScene {sceneName}");
        }
    }
}
