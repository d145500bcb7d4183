// Stand-in for the Unity engine, which no registry serves: its UI, scene, event system and event
// pieces, with only the members that the game, its start and its tests call.
namespace UnityEngine.UI {
    public class Image : Component {
        public Color color = Color.white;
    }

    public class Text : Component {
        public Color color = Color.white;
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public int buildIndex;
    }

    public static class SceneManager {
        /// <summary>
        /// The scene is swapped at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) {
            Engine.sceneToLoad = sceneBuildIndex;
        }

        public static Scene GetActiveScene() {
            return new Scene { buildIndex = Engine.activeScene };
        }
    }
}

namespace UnityEngine.EventSystems {
    public interface ICancelHandler { }
}

namespace UnityEngine.Events {
    public delegate void UnityAction();
}
