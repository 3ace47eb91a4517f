// Stand-in for the Unity engine, not Unity itself: the UI slider, holding the value it would show.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
