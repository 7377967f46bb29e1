// Stand-in for the Unity engine's own part, not a Unity API: the scenes, the frame loop that sends
// the scripts' messages, keys, clicks and the scene view's gizmo pass, driven by the host program.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public static string SceneName;
        public static List<GameObject> Objects = new List<GameObject>();
        internal static string sceneToLoad;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void AddScene(string name, Action build) => scenes[name] = build;

        // The old scene's objects go, the new one is built and its active objects wake.
        public static void Load(string name)
        {
            Objects.ToList().ForEach(Object.Destroy);
            pendingStart.Clear();
            sceneToLoad = null;
            SceneName = name;
            scenes[name]();
            Wake(Objects.ToList());
        }

        internal static void Wake(IEnumerable<GameObject> objects)
        {
            foreach (MonoBehaviour behaviour in Behaviours(objects))
            {
                Send(behaviour, "Awake");
                Send(behaviour, "OnEnable");
                pendingStart.Add(behaviour);
            }
        }

        public static void Press(KeyCode key) => keysNext.Add(key);

        // A click reaches the Button only while it is enabled and interactable; false if there is no such button.
        public static bool Click(string name)
        {
            Button button = GameObject.Find(name)?.GetComponent<Button>();
            if (button == null)
            {
                return false;
            }
            if (button.enabled && button.interactable)
            {
                button.onClick.Invoke();
            }
            return true;
        }

        public static void Frame()
        {
            keysDown = keysNext;
            keysNext = new HashSet<KeyCode>();
            List<MonoBehaviour> starting = pendingStart;
            pendingStart = new List<MonoBehaviour>();
            starting.ForEach(b => Send(b, "Start"));
            foreach (MonoBehaviour behaviour in Behaviours(Objects).Where(b => !pendingStart.Contains(b)))
            {
                Send(behaviour, "Update");
            }
            keysDown.Clear();
            Time.time += Time.deltaTime;
            if (sceneToLoad != null)
            {
                Load(sceneToLoad);
            }
        }

        public static List<(Color color, Vector3 from, Vector3 to)> DrawGizmos()
        {
            Gizmos.lines.Clear();
            Behaviours(Objects).ForEach(b => Send(b, "OnDrawGizmos"));
            return Gizmos.lines;
        }

        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects) =>
            objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        // An exception thrown by a script is printed and the frame goes on, as in Unity.
        static void Send(MonoBehaviour behaviour, string message)
        {
            // Only the active flag is checked, so a Behaviour with enabled false still gets every
            // message, unlike Unity, which skips Update for disabled scripts.
            if (!behaviour || !behaviour.gameObject.activeSelf)
            {
                return;
            }
            try
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}
