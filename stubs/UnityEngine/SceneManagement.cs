// Stand-in for Unity's scene manager: scenes are functions that the start registers by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Dictionary<string, Action> sceneBuilders;
        static Scene active;
        static AsyncOperation loading;

        public static Scene GetActiveScene() => active;

        // The swap comes in the next frame.
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName).progress = 0.9f;

        // progress rises by 0.3 a frame up to 0.9; the frame after, isDone is set and the scene swaps.
        public static AsyncOperation LoadSceneAsync(string sceneName) => loading = new AsyncOperation { sceneName = sceneName };

        internal static void Advance()
        {
            if (loading == null)
            {
                return;
            }
            if (loading.progress < 0.9f)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
                return;
            }
            loading.isDone = true;
            active.name = loading.sceneName;
            loading = null;
            PlayerLoop.Load(active.name);
        }
    }
}
