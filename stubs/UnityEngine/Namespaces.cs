// Stand-in for Unity's UI, scene, event and event-system namespaces, not the engine.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static System.Collections.Generic.Dictionary<string, System.Action> scenes = new();

        public static void LoadScene(string name)
        {
            // Clears the scene and builds the next one at once, unlike Unity, which finishes the
            // load in the next frame.
            foreach (var g in Engine.Objects.ToArray())
                Object.Destroy(g);
            scenes[name]();
        }
    }
}

namespace UnityEngine.Events { }

namespace UnityEngine.EventSystems { }
