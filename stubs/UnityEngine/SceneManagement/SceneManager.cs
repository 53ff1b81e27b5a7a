// Stand-in for Unity's SceneManagement.SceneManager and Scene: the active scene's name and LoadScene through FrameLoop.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_Name;

        internal Scene(string name) { m_Name = name; }

        public string name { get { return m_Name ?? ""; } }

        public int buildIndex { get { return FrameLoop.SceneList.IndexOf(name); } }
    }

    public class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(Application.loadedLevelName); }

        public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }

        public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
    }
}
