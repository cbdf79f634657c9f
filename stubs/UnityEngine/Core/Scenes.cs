// Stand-in of the Unity engine: SceneManager and Scene over the scenes the host registers.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene : IEquatable<Scene>
    {
        internal int m_Index;
        public string name => Engine.SceneName(m_Index);
        public static bool operator ==(Scene a, Scene b) => a.m_Index == b.m_Index;
        public static bool operator !=(Scene a, Scene b) => a.m_Index != b.m_Index;
        public bool Equals(Scene o) => m_Index == o.m_Index;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => m_Index;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { m_Index = Engine.s_ActiveScene };
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestLoad(Engine.SceneIndex(sceneName), sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex, sceneBuildIndex.ToString());
    }
}
