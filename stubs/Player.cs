/*
 * Stand-in for the Unity engine's player: plays the loaded scene frame by frame on its own clock and
 * takes the user's input as typed commands, one a line, printing the screen as text after each:
 *   click NAME   a mouse press on the active object NAME (its Button and IPointerDownHandlers)
 *   key K        key K is down for one frame
 *   wait S       S seconds pass
 *   focus        the game comes back to the front
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        internal const float Step = 0.05f;

        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Steps;
            public float WakeAt;
        }

        private static readonly List<Routine> _routines = new List<Routine>();
        private static int _frame;

        public static void Play(TextReader input)
        {
            _frame = 0;
            _routines.Clear();
            Frame();
            Console.WriteLine(Screen());
            string line;
            while ((line = input.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 2);
                var arg = words.Length > 1 ? words[1].Trim() : "";
                switch (words[0])
                {
                    case "click":
                        Click(arg);
                        break;
                    case "key":
                        if (Enum.TryParse(arg, true, out KeyCode key))
                        {
                            Input._keys.Add(key);
                        }
                        Frame();
                        break;
                    case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                        for (int i = 0; i < Math.Round(seconds / Step); i++)
                        {
                            Frame();
                        }
                        break;
                    case "focus":
                        Behaviours().ForEach(b => b.Send("OnApplicationFocus", true));
                        break;
                    default:
                        Console.WriteLine("commands: click NAME, key K, wait S, focus");
                        continue;
                }
                Console.WriteLine(Screen());
            }
            SceneManager.Unload();
        }

        private static void Click(string name)
        {
            var target = GameObject.Find(name);
            if (target is null)
            {
                Console.WriteLine("no active object " + name);
                return;
            }
            Input._mouseDown = true;
            target.GetComponent<Button>()?.onClick.Invoke();
            foreach (var handler in target._components.OfType<IPointerDownHandler>().ToList())
            {
                handler.OnPointerDown(new PointerEventData());
            }
            Frame();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return SceneManager._roots.ToList().SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>()).ToList();
        }

        // One frame: Start where due, Update, the coroutines whose wait is over, then the end of the frame,
        // where a scene that is loaded is built and started.
        private static void Frame()
        {
            _frame++;
            Time.time = _frame * Step;
            StartAll();
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Send("Update");
                }
            }
            foreach (var routine in _routines.ToList())
            {
                if (_routines.Contains(routine) && Time.time >= routine.WakeAt - Step / 10)
                {
                    Advance(routine);
                }
            }
            Input._keys.Clear();
            Input._mouseDown = false;
            if (SceneManager.EndOfFrame())
            {
                StartAll();
            }
        }

        private static void StartAll()
        {
            foreach (var behaviour in Behaviours().Where(b => !b._started))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour._started = true;
                    behaviour.Send("Start");
                }
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            Advance(new Routine { Owner = owner, Steps = steps });
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            _routines.RemoveAll(r => r.Owner == owner);
        }

        private static void Advance(Routine routine)
        {
            bool more;
            try
            {
                more = routine.Steps.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            _routines.Remove(routine);
            if (more && routine.Owner.gameObject.activeInHierarchy)
            {
                // null waits one frame; WaitForSeconds and WaitForSecondsRealtime wait on this clock.
                routine.WakeAt = Time.time + (routine.Steps.Current is YieldInstruction wait ? wait._seconds : Step);
                _routines.Add(routine);
            }
        }

        // Each active object with a text or an enabled image, in scene order: name, colour, text.
        public static string Screen()
        {
            var screen = new StringBuilder("---- screen ----\n");
            foreach (var o in SceneManager._roots.ToList().SelectMany(r => r.Tree(false)))
            {
                var text = o.GetComponent<TextMeshProUGUI>();
                var image = o.GetComponent<Image>();
                bool imageShown = image is not null && image.enabled;
                if (text is null && !imageShown)
                {
                    continue;
                }
                screen.Append(o.name);
                if (imageShown)
                {
                    screen.Append(' ').Append(image.color);
                }
                if (text is not null)
                {
                    screen.Append(' ').Append(text.text.TrimEnd());
                }
                screen.Append('\n');
            }
            return screen.ToString();
        }
    }
}
