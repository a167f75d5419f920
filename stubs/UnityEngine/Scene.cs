// A plain stand-in for Unity's scene objects and player loop (UnityEngine): Unity can't run here.
// Only the members that the scripts and the start call; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum PrimitiveType
    {
        Sphere,
        Cylinder,
        Quad
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Removes a game object and its children at the end of the current frame; until then Find
        /// still returns it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                PlayerLoop.destroyed.Add(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            PlayerLoop.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            if (component is TMPro.TextMeshPro)
            {
                // Text Mesh Pro lays out in a RectTransform, which takes the place of the Transform.
                var rect = new RectTransform { gameObject = this };
                transform.MoveTo(rect);
                components[0] = rect;
            }
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                PlayerLoop.behaviours.Add(behaviour);
            }
            return component;
        }

        /// <summary>
        /// The first component assignable to T, the Transform included, or null.
        /// </summary>
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            return PlayerLoop.objects.FirstOrDefault(o => o.name == name);
        }

        /// <summary>
        /// A primitive named after its type, with a Renderer that has its own Material.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var primitive = new GameObject(type.ToString());
            primitive.AddComponent<Renderer>();
            return primitive;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    /// <summary>
    /// Local pose under the parent; world values go through the parents' positions and rotations
    /// (the scripts' parents are unscaled, so their scale is not applied).
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// Setting it turns the object so that its local +y points along the value.
        /// </summary>
        public Vector3 up
        {
            set => rotation = Quaternion.FromToRotation(Vector3.up, value);
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Moves the transform under a new parent and keeps its world pose.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        }

        /// <summary>
        /// Turns about the local axes by Euler angles in degrees.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        internal void MoveTo(Transform other)
        {
            other.localPosition = localPosition;
            other.localRotation = localRotation;
            other.localScale = localScale;
            other.parentTransform = parentTransform;
            parentTransform?.children.Remove(this);
            parentTransform?.children.Add(other);
            foreach (var child in children)
            {
                child.parentTransform = other;
                other.children.Add(child);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    /// <summary>
    /// Keeps what is set so that it can be read back; shaders are not run.
    /// </summary>
    public class Material
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, string> tags = new Dictionary<string, string>();
        readonly HashSet<string> keywords = new HashSet<string>();

        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; } = -1;

        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetInt(string name, int value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetOverrideTag(string tag, string value) => tags[tag] = value;
        public string GetTag(string tag, bool searchFallbacks) => tags.TryGetValue(tag, out var value) ? value : "";
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;

        /// <summary>
        /// The first camera in the scene.
        /// </summary>
        public static Camera main => PlayerLoop.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public float characterSize { get; set; } = 1;
        public int fontSize { get; set; }
    }

    /// <summary>
    /// The player loop as Unity runs it: each new MonoBehaviour's Start once before its first
    /// Update, Update every frame, then the frame's destroys.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();

        public static void Frame()
        {
            List<MonoBehaviour> waiting;
            while ((waiting = behaviours.Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (var behaviour in waiting)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (var behaviour in behaviours.ToList())
            {
                Call(behaviour, "Update");
            }
            foreach (var gameObject in destroyed.ToList())
            {
                Remove(gameObject.transform);
                gameObject.transform.SetParent(null);
            }
            destroyed.Clear();
        }

        /// <summary>
        /// Empties the scene, as loading a new one does.
        /// </summary>
        public static void Clear()
        {
            objects.Clear();
            behaviours.Clear();
            destroyed.Clear();
        }

        public static List<GameObject> GetRootGameObjects()
        {
            return objects.Where(o => o.transform.parent == null).ToList();
        }

        static void Remove(Transform transform)
        {
            objects.Remove(transform.gameObject);
            behaviours.RemoveAll(b => b.gameObject == transform.gameObject);
            for (int i = 0; i < transform.childCount; i++)
            {
                Remove(transform.GetChild(i));
            }
        }

        static void Call(MonoBehaviour behaviour, string message)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the loop goes on.
                Debug.Log(e.InnerException);
            }
        }
    }
}
