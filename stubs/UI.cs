// Stand-in for the Unity engine: the UI image and TextMeshPro text that the game's screen shows.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill;

        public Color color { get; set; } = Color.white;

        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp01(value);
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text { get; set; }
    }
}
