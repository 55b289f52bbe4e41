// Stand-in for UnityEngine.SceneManagement and AsyncOperation: a load happens at the end of a frame;
// an async load's progress rises to 0.9 over a few frames and waits there for allowSceneActivation.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string SceneName;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.SceneName };
        }

        public static void LoadScene(string sceneName)
        {
            Engine.QueueLoad(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { SceneName = sceneName };
            Engine.Loads.Add(op);
            return op;
        }
    }
}
