// Stand-in for the engine: the UI components the scripts touch (text, image, canvas), with nothing drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : MonoBehaviour
    {
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
