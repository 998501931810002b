// Stand-in for the Unity event system (UnityEngine.EventSystems): current selection and what UI element the host says is under the pointer.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>The most recently enabled EventSystem.</summary>
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; set; }

        public bool IsPointerOverGameObject() => Host.uiUnder != null;

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            if (Host.uiUnder != null) raycastResults.Add(new RaycastResult { gameObject = Host.uiUnder });
        }

        void OnEnable() => current = this;
        void OnDisable() { if (ReferenceEquals(current, this)) current = null; }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}
