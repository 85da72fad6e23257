// Stand-in for Unity's scene, event and UI modules, as in UnityEngine.cs.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        // Destroys the objects of the level before:
        public static void LoadScene(int buildIndex)
        {
            // This happens at once, unlike Unity, which finishes loading on the next frame.
            foreach (GameObject g in GameObject.all.ToArray())
            {
                Object.Destroy(g);
            }
            active.buildIndex = buildIndex;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.UI
{
    public class Text { }
}
