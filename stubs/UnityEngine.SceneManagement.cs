// Stand-in for Unity's scene loading (UnityEngine.SceneManagement). The host registers how each
// scene is built; at the next frame the last load that may activate replaces the scene's objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {
    public struct Scene { public string name; }

    public static class SceneManager {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static string active = string.Empty;

        // The host's side.
        public static void register(string name, Action build) { builders[name] = build; }

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        public static AsyncOperation LoadSceneAsync(string sceneName) {
            AsyncOperation load = new AsyncOperation { sceneName = sceneName };
            loads.Add(load);
            return load;
        }

        internal static void activate() {
            AsyncOperation load = loads.LastOrDefault(l => l.allowSceneActivation);
            if (load == null) return;
            loads.Clear();
            GameObject.scene.Clear();
            active = load.sceneName;
            if (builders.TryGetValue(active, out Action build)) build();
            load.isDone = true;
        }
    }
}
