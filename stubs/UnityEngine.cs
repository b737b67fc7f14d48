/*
 * Stand-in for the Unity engine (UnityEngine): only the members that src/ calls, written from those
 * calls. Objects, messages and coroutines run on the player in Player.cs; there is no renderer,
 * sound device or Android runtime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool _destroyed;

        /// <summary>
        /// Destruction is immediate here and sends no OnDestroy, while Unity delays it to the end
        /// of the frame and calls OnDestroy. A destroyed component also stays in its object's list
        /// here, comparing equal to null.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.DestroyTree();
            }
            else if (obj is not null)
            {
                obj._destroyed = true;
            }
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed;
            bool bNull = b is null || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        private readonly GameObject _parent;
        private readonly List<GameObject> _children = new List<GameObject>();
        internal readonly List<Component> _components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && !_destroyed && (_parent is null || _parent.activeInHierarchy); }
        }

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            _parent = parent;
            (parent is null ? SceneManager._roots : parent._children).Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            _components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                behaviour.Wake();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree(includeInactive).SelectMany(o => o._components.OfType<T>()).ToArray();
        }

        // This object, then its children depth-first.
        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                yield break;
            }
            yield return this;
            foreach (var child in _children.ToList())
            {
                foreach (var o in child.Tree(includeInactive))
                {
                    yield return o;
                }
            }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was == activeInHierarchy)
            {
                return;
            }
            if (value)
            {
                Enable();
            }
            else
            {
                Disable();
            }
        }

        private void Enable()
        {
            foreach (var behaviour in _components.OfType<MonoBehaviour>().ToList())
            {
                if (!activeInHierarchy)
                {
                    return;
                }
                behaviour.Wake();
            }
            foreach (var child in _children.ToList())
            {
                if (child.activeSelf && activeInHierarchy)
                {
                    child.Enable();
                }
            }
        }

        private void Disable()
        {
            foreach (var behaviour in _components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Sleep();
            }
            foreach (var child in _children.ToList())
            {
                if (child.activeSelf)
                {
                    child.Disable();
                }
            }
        }

        internal void DestroyTree()
        {
            if (_destroyed)
            {
                return;
            }
            if (activeInHierarchy)
            {
                Disable();
            }
            foreach (var o in Tree(true).ToList())
            {
                o._destroyed = true;
                o._components.ForEach(c => c._destroyed = true);
            }
            (_parent is null ? SceneManager._roots : _parent._children).Remove(this);
        }

        public static GameObject Find(string name)
        {
            // A name holding '/' is compared whole here, where Unity reads it as a path.
            return SceneManager._roots.ToList().SelectMany(r => r.Tree(false)).FirstOrDefault(o => o.name == name);
        }

        /// <summary>
        /// A message that no behaviour defines is dropped silently here; Unity's SendMessage logs
        /// an error when it finds no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in _components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Send(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// enabled is a plain flag here, unlike in Unity: a disabled behaviour still gets Update,
        /// OnEnable and Start. The player reads it only to decide whether an image is printed.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private bool _awoken;
        private bool _onEnabled;
        internal bool _started;

        /// <summary>
        /// The first step runs at once, as in Unity. On an inactive object it still runs here,
        /// where Unity refuses with an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Player.StartRoutine(this, routine);
            return new Coroutine();
        }

        public void StopAllCoroutines()
        {
            Player.StopRoutines(this);
        }

        /// <summary>
        /// This is built on a coroutine, so StopAllCoroutines cancels it here; Unity's
        /// StopAllCoroutines leaves an Invoke running.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            StartCoroutine(Later(methodName, time));
        }

        private IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Send(methodName);
        }

        internal void Wake()
        {
            if (!_awoken)
            {
                _awoken = true;
                Send("Awake");
            }
            if (!_onEnabled && gameObject.activeInHierarchy)
            {
                _onEnabled = true;
                Send("OnEnable");
            }
        }

        internal void Sleep()
        {
            Player.StopRoutines(this);
            if (_onEnabled)
            {
                _onEnabled = false;
                Send("OnDisable");
            }
        }

        // Calls the (often private) message of that name, as Unity does; what it throws is printed.
        internal void Send(string message, params object[] args)
        {
            var key = (GetType(), message);
            if (!_messages.TryGetValue(key, out var method))
            {
                method = _messages[key] = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class YieldInstruction
    {
        internal float _seconds;
    }

    public class WaitForSeconds : YieldInstruction
    {
        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        public WaitForSecondsRealtime(float time)
        {
            _seconds = time;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        internal static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Settable here, and Program.Main sets it from its argument; in Unity it is read-only.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "dratedex", "civbuilding");

        // The player plays a scene as the editor's play mode does.
        public static bool isEditor
        {
            get { return true; }
        }
    }

    public enum KeyCode
    {
        E,
        F,
        G,
        Q
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();
        internal static bool _mouseDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return _keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _mouseDown;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        /// <summary>
        /// Each frame lasts a fixed Player.Step of the player's clock, where Unity gives the real
        /// length of the last frame.
        /// </summary>
        public static float deltaTime
        {
            get { return Player.Step; }
        }
    }

    public static class ScreenCapture
    {
        /// <summary>
        /// Writes the screen as text, at once, to the given file; Unity saves a PNG image at the
        /// end of the frame.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filename)));
            File.WriteAllText(filename, Player.Screen());
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// volumeScale is ignored and the clip's name is printed.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    // Loads from the Resources folder that the build copies beside its output.
    public static class Resources
    {
        public static Object[] LoadAll(string path)
        {
            return LoadAll<Object>(path);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(Load).OfType<T>().ToArray();
        }

        private static Object Load(string file)
        {
            var name = Path.GetFileNameWithoutExtension(file);
            if (Path.GetExtension(file).ToLowerInvariant() == ".wav")
            {
                return new AudioClip { name = name };
            }
            return new TextAsset(File.ReadAllText(file)) { name = name };
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})");
        }
    }

    // Unity's Java bridge: reaches a loaded class of that full name, such as the stand-in activity.
    public class AndroidJavaObject
    {
        private readonly object _target;
        protected Type _type;

        internal AndroidJavaObject(object target)
        {
            _target = target;
            _type = target?.GetType();
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(methodName, args));
        }

        protected object Invoke(string methodName, object[] args)
        {
            var method = _type.GetMethod(methodName) ?? throw new MissingMethodException(_type.FullName, methodName);
            try
            {
                return method.Invoke(_target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        protected static T Wrap<T>(object value)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value) : (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null)
        {
            _type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
                ?? throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
        }

        public T GetStatic<T>(string fieldName)
        {
            var member = _type.GetField(fieldName)?.GetValue(null) ?? _type.GetProperty(fieldName)?.GetValue(null);
            return Wrap<T>(member);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }
    }
}
