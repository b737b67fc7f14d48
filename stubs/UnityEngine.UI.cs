/*
 * Stand-in for the Unity engine's UI, events, scene management and TextMesh Pro: only the members
 * that src/ calls, written from those calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            _listeners.Clear();
        }

        // Calls the listeners as they stood when it began; what one throws is printed.
        public void Invoke()
        {
            foreach (var listener in _listeners.ToList())
            {
                try
                {
                    listener();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Image : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        /// <summary>
        /// Only the build index is held here; Unity's Scene also carries a name, a path, a load
        /// state and root objects.
        /// </summary>
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // The builder of each scene, by build index; the start hands them in.
        public static Action[] SceneBuilders = new Action[0];
        internal static readonly List<GameObject> _roots = new List<GameObject>();
        private static int _active = -1;
        private static int _pending = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            _pending = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = _active };
        }

        internal static bool EndOfFrame()
        {
            if (_pending < 0)
            {
                return false;
            }
            Unload();
            _active = _pending;
            _pending = -1;
            SceneBuilders[_active]();
            return true;
        }

        internal static void Unload()
        {
            foreach (var root in _roots.ToList())
            {
                Object.Destroy(root);
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text { get; set; } = "";

        public void SetText(string text)
        {
            this.text = text;
        }
    }
}
