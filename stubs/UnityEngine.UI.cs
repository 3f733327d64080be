// Stand-in for UnityEngine.UI, which is not to be had outside Unity: an Image's colour and sprite as
// plain values, with nothing drawn. Only the members that the character module calls.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color;
        public Sprite sprite;
    }
}
