// Stand-in for Unity's UI components (UnityEngine.UI): what a control shows is kept as plain
// values; nothing is drawn.
namespace UnityEngine.UI {

    public class Graphic : Component {
        public Color color { get; set; }
        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Graphic {
        public string text { get; set; }
    }

    public class Image : Graphic {
    }

    public class Outline : Component {
        public Color effectColor { get; set; }
    }

    public struct ColorBlock {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
    }

    public class Selectable : Component {
        public ColorBlock colors { get; set; }

        /// <summary>
        /// Selection only steers keyboard and gamepad navigation, which is not rebuilt here.
        /// </summary>
        public void Select() {
        }
    }

    public class Button : Selectable {
    }

    public class Toggle : Selectable {
        public bool isOn { get; set; }
    }
}
