// Stand-in for the engine's UI: canvas, images, texts, buttons and the event system.

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic { }

    public class Text : Graphic { }

    /// <summary>The event system selects an object when it is tapped only while it has a Button.</summary>
    public class Button : Behaviour { }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public float matchWidthOrHeight { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>Called by the host as the engine's event system would when something is tapped.</summary>
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}
