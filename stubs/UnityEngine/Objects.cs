// Stand-in for the game engine (UnityEngine): objects, components, transforms and the script base
// class. Messages, timing and cloning live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here, while Unity's HeaderAttribute keeps it in its header
        /// field for the Inspector.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool IsDestroyed => destroyed;

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Clone(original, position, rotation);

        /// <summary>The object goes at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);

        /// <summary>The object goes once that many seconds of game time have passed.</summary>
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool prefab;

        public override string name { get; set; }
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Register(this);
        }

        /// <summary>
        /// A GameObject made without a name is called "GameObject" here, whereas Unity names it
        /// "New Game Object".
        /// </summary>
        public GameObject() : this("GameObject") { }

        internal override bool IsDestroyed => destroyed;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelf) return false;
                return true;
            }
        }

        internal GameObject root => transform.root.gameObject;

        internal bool InScene
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.destroyed) return false;
                return !root.prefab;
            }
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var component in components)
                if (component is T found) return found;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            Engine.Added(component);
            return component;
        }

        /// <summary>
        /// A plain string comparison, so a tag that is not defined just gives false, while Unity
        /// reports an error for an undefined tag.
        /// </summary>
        public bool CompareTag(string value) => tag == value;

        /// <summary>The first active object of the loaded scene with that tag, in creation order.</summary>
        public static GameObject FindWithTag(string tag) => Engine.FindWithTag(tag);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get => owner; internal set => owner = value; }
        public Transform transform => owner.transform;

        public override string name { get => owner.name; set => owner.name = value; }

        internal override bool IsDestroyed => destroyed || owner == null || owner.destroyed;

        public bool CompareTag(string value) => owner.tag == value;

        public T GetComponent<T>() where T : class => owner.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awakened;
        [NonSerialized] internal bool enabledState;
        [NonSerialized] internal bool started;

        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Invoke(this, methodName, time, repeatRate);

        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);

        public void CancelInvoke() => Engine.CancelInvoke(this, null);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName) =>
            Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName));
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();

        public Vector3 lossyScale =>
            parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(scale.x == 0 ? 0 : local.x / scale.x, scale.y == 0 ? 0 : local.y / scale.y,
                scale.z == 0 ? 0 : local.z / scale.z);
        }

        /// <summary>Turns the transform by these Euler angles about its own axes.</summary>
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        /// <summary>Moves the transform under another one, keeping its place, turn and size in the world.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
            Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
            localScale = new Vector3(parentScale.x == 0 ? 0 : worldScale.x / parentScale.x,
                parentScale.y == 0 ? 0 : worldScale.y / parentScale.y, parentScale.z == 0 ? 0 : worldScale.z / parentScale.z);
            Engine.Refresh(gameObject);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output with a "[log] " prefix, where Unity writes to its console and
        /// log file.
        /// </summary>
        public static void Log(object message) => Console.WriteLine("[log] " + message);
    }

    public static class Application
    {
        /// <summary>The folder named by GAME_DATA_DIR, else save/ under the working directory.</summary>
        public static string persistentDataPath
        {
            get
            {
                // Unity chooses this folder per platform; here it comes only from the environment
                // variable or the working directory.
                string folder = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                return System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "save" : folder);
            }
        }

        /// <summary>
        /// Prints the link instead of opening it in a browser as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
    }

    public static class Time
    {
        internal static float frameTime;
        internal static float fixedTime;
        internal static float frameDelta;
        internal static bool inFixedStep;

        public static float time => inFixedStep ? fixedTime : frameTime;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920, while Unity reports the real window or display size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Input
    {
        internal static bool held;
        internal static float x;

        /// <summary>
        /// Only button 0 is modelled, so other buttons always give false; mousePosition keeps y at
        /// half the screen height, so pointer input here varies only along x.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static int touchCount => held ? 1 : 0;
        public static Vector3 mousePosition => new Vector3(x, Screen.height / 2f, 0f);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Maps screen pixels onto the orthographic view; z is kept as given.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            // Always treats the camera as orthographic and ignores its rotation, and the result
            // keeps point.z unchanged, whereas Unity reads z as a distance in front of the camera
            // and places the result there.
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (point.x / Screen.width * 2f - 1f) * halfWidth,
                centre.y + (point.y / Screen.height * 2f - 1f) * halfHeight, point.z);
        }
    }
}
