// Stand-in for the Unity engine: UI components, UnityEvent, scene loading and the event system.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { listeners.ForEach(l => l()); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        /// <summary>Width and height of the object's rectangle round its position (Unity keeps them in its RectTransform); a graphic with no size is never hit.</summary>
        public Vector2 size;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    /// <summary>A disabled Button does not react to a press.</summary>
    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the next frame, with the builder the host registered under that name.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Host.HasScene(sceneName)) Host.pendingScene = sceneName;
            else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not registered");
        }

        public static Scene GetActiveScene() { return new Scene { name = Host.activeScene }; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get { return FindObjectOfType<EventSystem>(); } }

        /// <summary>Finds the active, enabled UI graphics whose rectangle holds the pointer.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (GameObject g in Host.Objects)
            {
                UI.Graphic graphic = g.GetComponent<UI.Graphic>();
                Vector3 p = g.transform.position;
                if (graphic && graphic.enabled && System.Math.Abs(eventData.position.x - p.x) * 2 < graphic.size.x && System.Math.Abs(eventData.position.y - p.y) * 2 < graphic.size.y)
                {
                    raycastResults.Add(new RaycastResult { gameObject = g });
                }
            }
        }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
