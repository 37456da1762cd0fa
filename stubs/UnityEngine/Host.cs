// Stand-in for the Unity engine, which can't be had here: the player loop that runs the scene's
// scripts as Unity would. The host (the example, the tests) builds a scene, sets the touches and
// keys of a frame, and runs frames.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public static class Host {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<Routine> routines = new List<Routine>();

        /// <summary>
        /// The touches and keys down in the next frame; cleared after it.
        /// </summary>
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly List<KeyCode> keys = new List<KeyCode>();

        /// <summary>
        /// Destroys every object, as loading another scene does, and starts the clock again.
        /// </summary>
        public static void NewScene() {
            foreach (GameObject obj in objects.ToArray()) {
                Destroy(obj);
            }
            routines.Clear();
            awoken.Clear();
            started.Clear();
            Time.frameCount = 0;
        }

        /// <summary>
        /// One frame of 1/60 s: Start where due, Update, the coroutines and repeated invokes that
        /// are due, then OnGUI.
        /// </summary>
        public static void Frame() {
            Time.frameCount++;
            Broadcast("Start");
            Broadcast("Update");
            foreach (Routine routine in routines.ToArray()) {
                if (!routine.owner) {
                    routines.Remove(routine);
                } else if (routine.due <= Time.time) {
                    routine.Resume();
                }
            }
            Broadcast("OnGUI");
            touches.Clear();
            keys.Clear();
        }

        public static void Run(float seconds) {
            for (int i = (int)System.Math.Round(seconds * 60); i > 0; i--) {
                Frame();
            }
        }

        static void Broadcast(string message) {
            foreach (GameObject obj in objects.ToArray()) {
                foreach (Component component in obj.components.ToArray()) {
                    Behaviour behaviour = component as Behaviour;
                    if (behaviour && behaviour.enabled && obj.activeInHierarchy && (message == "Start" ? started.Add(behaviour) : started.Contains(behaviour))) {
                        Send(behaviour, message);
                    }
                }
            }
        }

        /// <summary>
        /// Awake for every component on an active object that has not had it.
        /// </summary>
        internal static void Wake() {
            foreach (GameObject obj in objects.ToArray()) {
                if (obj.activeInHierarchy) {
                    foreach (Component component in obj.components.ToArray()) {
                        if (awoken.Add(component)) {
                            Send(component, "Awake");
                        }
                    }
                }
            }
        }

        // Unity calls these methods by name, private ones included.
        static void Send(Component component, string message) {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            if (method != null) {
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        internal static void Destroy(Object obj) {
            if (!obj) {
                return;
            }
            GameObject gameObject = obj as GameObject;
            if (gameObject != null) {
                foreach (GameObject child in objects.ToArray()) {
                    if (child.transform.parent == gameObject.transform) {
                        Destroy(child);
                    }
                }
                foreach (Component component in gameObject.components.ToArray()) {
                    Destroy(component);
                }
                objects.Remove(gameObject);
            } else {
                Component component = (Component)obj;
                if (awoken.Contains(component)) {
                    Send(component, "OnDestroy");
                }
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            routine.Resume();
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float repeatRate) {
            routines.Add(new Routine { owner = owner, method = method, due = Time.time + time, repeatRate = repeatRate });
        }

        /// <summary>
        /// A coroutine, or a method invoked by name every repeatRate seconds.
        /// </summary>
        class Routine {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public float due;
            public float repeatRate;

            public void Resume() {
                if (method != null) {
                    Send(owner, method);
                    due += repeatRate;
                } else if (!body.MoveNext()) {
                    routines.Remove(this);
                } else {
                    WaitForSeconds wait = body.Current as WaitForSeconds;
                    due = Time.time + (wait != null ? wait.seconds : 0);
                }
            }
        }
    }
}
