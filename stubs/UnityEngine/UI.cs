// Stand-in for Unity's UI package (not Unity itself): the widgets' state, which the host reads.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite;
        /// <summary>Clamped to 0..1, as Unity's is.</summary>
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Scrollbar : Selectable
    {
        float position;
        /// <summary>Clamped to 0..1, as Unity's is.</summary>
        public float value { get { return position; } set { position = Mathf.Clamp(value, 0f, 1f); } }
    }

    public class Shadow : Behaviour { }
    public class Outline : Shadow { }
}
