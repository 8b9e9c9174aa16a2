// Stand-in for Unity's UnityEngine.SceneManagement: LoadScene (done at the end of the frame, the host builds the scene) and the active scene's name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Host.activeScene }; }
    }
}
