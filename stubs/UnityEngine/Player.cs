// Stand-in for the Unity engine (not Unity itself): the host's part, used by the example and the
// tests, never by the game's scripts. It runs frames, feeds input and contacts and loads levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float resumeAt;
        }

        public static readonly List<GameObject> scene = new List<GameObject>();
        public static readonly List<string> log = new List<string>();
        internal static readonly List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
        internal static string pendingLevel;
        private static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static int frames;

        public static float time { get; private set; }

        public static void Register(string level, Action build)
        {
            levels[level] = build;
        }

        /// <summary>Unloads the scene and runs the builder of that name; a name with none gives an empty scene.</summary>
        public static void LoadLevel(string level)
        {
            // Unity also sends OnDestroy when a scene is unloaded; this stub sends only OnDisable.
            foreach (GameObject go in scene.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    go.SendMessage("OnDisable");
                }
                go.destroyed = true;
            }
            scene.Clear();
            routines.Clear();
            destroys.Clear();
            pendingLevel = null;
            Debug.Log("Loaded level " + level);
            if (levels.TryGetValue(level, out Action build))
            {
                build();
            }
        }

        /// <summary>Takes a built hierarchy out of the scene, so that only Instantiate puts copies of it in.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (GameObject go in root.Hierarchy())
            {
                scene.Remove(go);
            }
            return root;
        }

        /// <summary>One frame: Starts, Updates, coroutines, timed destroys, then a pending level; then the input is spent.</summary>
        public static void Frame(float deltaTime)
        {
            // Unity's Awake, OnEnable, FixedUpdate and LateUpdate are never sent by this stub.
            frames++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            StartPending();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                // There is no enabled flag here: Update runs whenever the object is active,
                // whereas Unity also skips disabled components.
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "Update", null);
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.frame < frames && time >= routine.resumeAt && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
            foreach (var destroy in destroys.FindAll(d => time >= d.Value))
            {
                destroys.Remove(destroy);
                Remove(destroy.Key);
            }
            if (pendingLevel != null)
            {
                LoadLevel(pendingLevel);
            }
            Input.Reset();
        }

        public static void MouseDown(Vector3 at)
        {
            Input.mousePosition = at;
            Input.mouseDown = true;
        }

        public static void MouseUp(Vector3 at)
        {
            Input.mousePosition = at;
            Input.mouseUp = true;
        }

        public static void Key(KeyCode key)
        {
            Input.key = key;
        }

        public static void Touch(TouchPhase phase, Vector2 at)
        {
            Application.platform = RuntimePlatform.Android;
            Input.touches = new[] { new Touch { phase = phase, position = at } };
        }

        /// <summary>A physics contact: message is OnTriggerEnter2D or OnTriggerExit2D.</summary>
        public static void Contact(GameObject trigger, string message, GameObject other)
        {
            StartPending();
            // Unity sends trigger messages to both objects in a contact; this stub sends only to
            // the trigger.
            trigger.SendMessage(message, other.GetComponent<Collider2D>());
        }

        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Send(behaviour, "OnApplicationQuit", null);
            }
        }

        internal static object Send(MonoBehaviour behaviour, string name, object value)
        {
            MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] args = method == null || method.GetParameters().Length == 0 ? null : new[] { value };
            return method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps, frame = frames };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        internal static void Disable(GameObject root)
        {
            foreach (GameObject go in root.Hierarchy())
            {
                if (go.activeInHierarchy)
                {
                    go.SendMessage("OnDisable");
                }
            }
        }

        private static bool Step(Routine routine)
        {
            if (!routine.owner || !routine.steps.MoveNext())
            {
                return false;
            }
            // Unity also waits for a yielded coroutine or for the end of the frame; here anything
            // but WaitForSeconds resumes on the next frame.
            routine.resumeAt = routine.steps.Current is WaitForSeconds wait ? time + wait.seconds : 0.0f;
            return true;
        }

        private static void StartPending()
        {
            for (int i = 0; i < scene.Count; i++)
            {
                if (scene[i].activeInHierarchy)
                {
                    foreach (Component c in scene[i].components.ToArray())
                    {
                        if (c is MonoBehaviour behaviour && !behaviour.started)
                        {
                            behaviour.started = true;
                            Send(behaviour, "Start", null);
                        }
                    }
                }
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in scene)
            {
                if (go.activeInHierarchy)
                {
                    list.AddRange(go.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c));
                }
            }
            return list;
        }

        private static void Remove(GameObject root)
        {
            if (root.destroyed)
            {
                return;
            }
            Disable(root);
            root.transform.parent = null;
            foreach (GameObject go in root.Hierarchy())
            {
                go.destroyed = true;
                scene.Remove(go);
            }
        }
    }
}
