// Stand-in for Unity's scene loading (UnityEngine.SceneManagement), which is not on this machine:
// a scene is what the host registered under its name with Engine.Scene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
