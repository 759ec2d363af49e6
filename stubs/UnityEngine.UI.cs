// Stand-in for Unity's UI library (UnityEngine.UI): the components keep what the scripts set, and
// the host reads it back; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
    }

    public class Button : Behaviour
    {
    }
}
