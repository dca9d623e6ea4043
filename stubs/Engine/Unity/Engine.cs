// Stand-in for the Unity player loop: the host side that Unity itself would run.
// Not Unity API: a host builds the scene, then runs frames, taps and presses through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;
        static bool click;

        /// <summary>One frame: clicks, pending Starts, FixedUpdate steps, Update, coroutines, LateUpdate.</summary>
        public static void Frame(float _deltaTime)
        {
            Input.down = click;
            click = false;
            // This stub applies no cap, unlike Unity, which clamps a frame's time to
            // Time.maximumDeltaTime; here a long frame runs every FixedUpdate step it covers.
            Time.deltaTime = _deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in pendingStart.ToArray())
                if (behaviour.gameObject.activeInHierarchy)
                {
                    pendingStart.Remove(behaviour);
                    behaviour.started = true;
                    if (Send(behaviour, "Start") is IEnumerator routine)
                        behaviour.StartCoroutine(routine);
                }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
                SendAll("FixedUpdate");
            SendAll("Update");
            foreach (MonoBehaviour behaviour in Behaviours())
                foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
                    if (behaviour.gameObject.activeInHierarchy)
                    {
                        coroutine.Step();
                        if (coroutine.done)
                            behaviour.coroutines.Remove(coroutine);
                    }
            SendAll("LateUpdate");
            Input.down = false;
        }

        public static void Run(float _seconds)
        {
            for (int i = (int)Math.Round(_seconds * 60); i > 0; i--)
                Frame(1 / 60f);
        }

        public static void Tap(Vector2 _position)
        {
            Input.mousePosition = _position;
            click = true;
        }

        /// <summary>A real click: only an active, interactable button answers.</summary>
        public static bool Press(Button _button)
        {
            if (!_button.gameObject.activeInHierarchy || !_button.interactable)
                return false;
            _button.onClick.Invoke();
            return true;
        }

        /// <summary>The screen: every active object in hierarchy order, with what it shows.</summary>
        public static void Dump(TextWriter _writer)
        {
            foreach (GameObject root in roots.ToArray())
                Dump(_writer, root, 0);
        }

        static void Dump(TextWriter _writer, GameObject _object, int _depth)
        {
            if (!_object.activeSelf)
                return;
            string line = new string(' ', _depth * 2) + _object.name + " " + _object.transform.position;
            foreach (Component component in _object.components)
                if (component.Shows() is string shown)
                    line += " " + shown;
            _writer.WriteLine(line);
            foreach (Transform child in _object.transform)
                Dump(_writer, child.gameObject, _depth + 1);
        }

        /// <summary>Ends the run (OnApplicationQuit) and leaves an empty world, for tests.</summary>
        public static void Reset()
        {
            // Only OnApplicationQuit is sent here; when quitting, Unity also sends OnDisable and
            // OnDestroy, which never run here.
            foreach (MonoBehaviour behaviour in Behaviours())
                Send(behaviour, "OnApplicationQuit");
            roots.Clear();
            pendingStart.Clear();
            fixedTime = Time.time = 0;
            Time.timeScale = 1;
            click = Input.down = false;
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            var stack = new Stack<GameObject>();
            for (int i = roots.Count - 1; i >= 0; i--)
                stack.Push(roots[i]);
            while (stack.Count > 0)
            {
                GameObject gameObject = stack.Pop();
                if (!gameObject.activeSelf)
                    continue;
                yield return gameObject;
                for (int i = gameObject.transform.childCount - 1; i >= 0; i--)
                    stack.Push(gameObject.transform.GetChild(i).gameObject);
            }
        }

        static List<MonoBehaviour> Behaviours() => Object.FindObjectsByType<MonoBehaviour>();

        static void SendAll(string _message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, _message);
        }

        internal static void Activate(GameObject _object)
        {
            foreach (Component component in _object.components.ToArray())
                if (component is MonoBehaviour behaviour && _object.activeInHierarchy)
                    Enable(behaviour);
            foreach (Transform child in _object.transform)
                if (child.gameObject.activeInHierarchy)
                    Activate(child.gameObject);
        }

        internal static void Enable(MonoBehaviour _behaviour)
        {
            // Awake is sent before activity is checked, so an inactive object's behaviour is woken
            // here, while Unity waits until the object becomes active; OnEnable and Start are
            // still held back below.
            if (!_behaviour.awoken)
            {
                _behaviour.awoken = true;
                Send(_behaviour, "Awake");
            }
            if (!_behaviour.gameObject.activeInHierarchy)
                return;
            Send(_behaviour, "OnEnable");
            if (!_behaviour.started && !pendingStart.Contains(_behaviour))
                pendingStart.Add(_behaviour);
        }

        internal static void Deactivate(GameObject _object)
        {
            foreach (Component component in _object.components.ToArray())
                if (component is MonoBehaviour behaviour)
                {
                    Send(behaviour, "OnDisable");
                    behaviour.StopAllCoroutines();
                }
            foreach (Transform child in _object.transform)
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
        }

        /// <summary>Calls a message declared on the most derived type, private ones included; errors are logged.</summary>
        static object Send(MonoBehaviour _behaviour, string _message)
        {
            Type type = _behaviour.GetType();
            if (!messages.TryGetValue((type, _message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                messages[(type, _message)] = method;
            }
            try
            {
                return method?.Invoke(_behaviour, null);
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogException(exception.InnerException);
                return null;
            }
        }
    }
}
