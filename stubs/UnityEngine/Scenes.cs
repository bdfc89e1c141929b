// A stand-in for the Unity engine: scenes, UI images and sprite atlases.
namespace UnityEngine.SceneManagement
{
    public readonly record struct Scene(string name, int buildIndex);

    // The build list is the host's: no scene files, each scene is built in code when it loads.
    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new();
        internal static int active = -1, next = -1;

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static Scene GetActiveScene() => new Scene(active < 0 ? null : scenes[active].name, active);

        // Loads at the end of the frame.
        public static void LoadScene(string sceneName) => Load(scenes.FindIndex(s => s.name == sceneName), sceneName);

        public static void LoadScene(int sceneBuildIndex) => Load(sceneBuildIndex, "#" + sceneBuildIndex);

        static void Load(int index, string asked)
        {
            if (index >= 0 && index < scenes.Count) next = index;
            else Console.Error.WriteLine($"Scene '{asked}' couldn't be loaded: it is not in the build list");
        }

        internal static void LoadPending()
        {
            if (next < 0) return;
            foreach (var o in Engine.objects.ToList()) Engine.Remove(o);
            (active, next) = (next, -1);
            scenes[active].build();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas { }
}
