// Stand-in for the Unity engine, which can't be had here: objects, game objects, components and
// transforms, in their plainest form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>
        /// Unity defers destruction to the end of the frame; this stub destroys at once, so the
        /// object reads as null straight after the call.
        /// </summary>
        public static void Destroy(Object obj) {
            Host.Destroy(obj);
        }

        // A destroyed object compares equal to null and is false, as in Unity.
        public static implicit operator bool(Object obj) {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b) {
            if (!a || !b) {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        /// <summary>
        /// Activating an object runs Awake on the components that have not had it yet.
        /// </summary>
        public void SetActive(bool value) {
            // Unity calls OnEnable or OnDisable here and wakes only this object's hierarchy; this
            // stub calls neither and runs Awake for any pending component on every active object.
            active = value;
            Host.Wake();
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type) {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true)) {
                if (GetComponent(require.requiredType) == null) {
                    AddComponent(require.requiredType);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Host.Wake();
            return component;
        }

        public Component GetComponent(Type type) {
            return components.Find(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component {
            return (T)GetComponent(typeof(T));
        }

        /// <summary>
        /// The components of this object and of all its active children.
        /// </summary>
        public T[] GetComponentsInChildren<T>() {
            return Host.objects.Where(obj => obj.activeInHierarchy && obj.transform.IsChildOf(transform))
                .SelectMany(obj => obj.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Host.objects.Where(obj => obj.activeInHierarchy && obj.tag == tag).ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        /// <summary>
        /// A plain property in this stub: Unity calls OnEnable or OnDisable when enabled changes,
        /// this stub does not.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour {
        /// <summary>
        /// Runs the routine up to its first yield now; the host's frames run the rest.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            Host.StartCoroutine(this, routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) {
            Host.InvokeRepeating(this, methodName, time, repeatRate);
        }

        public static void print(object message) {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Positions are world positions; the parent only shapes the hierarchy.
    /// </summary>
    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

        public bool IsChildOf(Transform other) {
            for (Transform t = this; t != null; t = t.parent) {
                if (t == other) {
                    return true;
                }
            }
            return false;
        }
    }

    public class RectTransform : Component {
        public Vector2 anchoredPosition;
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) {
        }
    }

    /// <summary>
    /// AddComponent adds the required component first when the object lacks it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        public readonly Type requiredType;

        public RequireComponent(Type requiredType) {
            this.requiredType = requiredType;
        }
    }
}
