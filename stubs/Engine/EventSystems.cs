// Stand-in for the engine: pointer events (UnityEngine.EventSystems), SceneManager and the TextMesh Pro namespace.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }

    public class PointerEventData
    {
        public EventSystem eventSystem { get; private set; }
        public Vector2 position;
        public PointerEventData() { }
        public PointerEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Empty here, unlike Unity's SceneManager, which loads and queries scenes.
    /// </summary>
    public static class SceneManager { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Text { }
}
