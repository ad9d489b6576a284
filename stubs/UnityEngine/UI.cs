// Stand-in for the Unity engine's UI module (not Unity's code): components that hold what they show.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour { }

    public class RawImage : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Stand-in: the scripts only import its namespace.</summary>
    public class SceneManager { }
}
