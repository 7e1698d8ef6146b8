// A stand-in of Unity's UnityEngine.UI: only the Text that src/ writes. Not Unity itself.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
