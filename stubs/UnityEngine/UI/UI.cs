// Stand-in for Unity's UI package (not Unity itself): the widgets' values that the scripts set.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
        public void SetNativeSize() { }
    }

    public class Button : Behaviour { public bool interactable = true; }
    public class Text : Behaviour { public string text = ""; }
    public class Slider : Behaviour { public float value; }
}
