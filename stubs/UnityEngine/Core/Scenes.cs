// Stand-in of the Unity engine: SceneManager and Scene over the scenes the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        internal int m_Index;
        internal static Scene DontDestroy => new Scene { m_Index = -2 };
        public string name => m_Index == -2 ? "DontDestroyOnLoad" : Engine.SceneName(m_Index);
        public int buildIndex => m_Index;
        public string path => m_Index < 0 ? "" : "Assets/Scenes/" + name + ".unity";
        public bool isLoaded => m_Index == Engine.s_ActiveScene || m_Index == -2;
        public bool IsValid() => m_Index >= 0 || m_Index == -2;
        public int handle => m_Index;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects()
        {
            var l = new List<GameObject>();
            foreach (var go in Engine.AllGameObjects())
                if (go.transform.parent == null && go.m_DontDestroy == (m_Index == -2)) l.Add(go);
            return l.ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.m_Index == b.m_Index;
        public static bool operator !=(Scene a, Scene b) => a.m_Index != b.m_Index;
        public bool Equals(Scene o) => m_Index == o.m_Index;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => m_Index;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { m_Index = Engine.s_ActiveScene };
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => Engine.SceneCount;
        public static Scene GetSceneAt(int index) => GetActiveScene();
        public static Scene GetSceneByName(string name) => new Scene { m_Index = Engine.SceneIndex(name) };
        public static Scene GetSceneByBuildIndex(int index) => new Scene { m_Index = index < Engine.SceneCount ? index : -1 };
        public static bool SetActiveScene(Scene scene) => scene.m_Index == Engine.s_ActiveScene;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName);
        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestLoad(Engine.SceneIndex(sceneName), sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex, sceneBuildIndex.ToString());
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(sceneBuildIndex);
        public static AsyncOperation UnloadSceneAsync(string sceneName) { var op = new AsyncOperation(); op.Finish(); return op; }
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) { var op = new AsyncOperation(); op.Finish(); return op; }
    }
}
