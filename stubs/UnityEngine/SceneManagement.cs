// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): the build scenes are the ones
// the host names, in order; a load takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Runtime.SceneNames.Length;
        public static Scene GetActiveScene() => new Scene { buildIndex = Runtime.SceneIndex, name = Runtime.SceneNames[Runtime.SceneIndex] };
        public static void LoadScene(int sceneBuildIndex) => Runtime.RequestLoad(sceneBuildIndex);
    }
}
