// Stand-in for Unity's UI library (UnityEngine.UI): the text, image and slider members that the
// game's scripts call, with Unity's clamping of fillAmount and value.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        float fill = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
    }

    public class Slider : Behaviour
    {
        float current;

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public float value { get { return current; } set { current = Math.Clamp(value, minValue, maxValue); } }
    }
}
