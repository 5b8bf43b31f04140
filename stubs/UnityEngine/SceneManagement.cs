// Stand-in for UnityEngine.SceneManagement: loads take effect at the end of the frame, when the
// scene registered with EngineHost under that build index or name is built.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public int buildIndex { get; internal set; }

        public string name
        {
            get { return EngineHost.scenes.TryGetValue(buildIndex, out var scene) ? scene.name : string.Empty; }
        }

        public bool isLoaded
        {
            get { return EngineHost.IsLoaded(buildIndex); }
        }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineHost.pendingScene = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            // An unregistered name throws here, whereas Unity logs an error instead.
            LoadScene(EngineHost.scenes.First(s => s.Value.name == sceneName).Key);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            LoadScene(sceneBuildIndex);
            return new AsyncOperation();
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = EngineHost.activeScene };
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            return new Scene { buildIndex = buildIndex };
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
    }
}
