// Stand-in for the Unity engine, which cannot be had here: a scene of named objects, only the members that are called.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public record struct Vector2Int(int x, int y);

    public record struct Vector3(float x, float y, float z);

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// The clone keeps the original's name in this stub, where Unity appends "(Clone)", and the
        /// original's child objects are not copied, as they are in Unity.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var clone = new GameObject(original.name, parent);
            foreach (var component in original.components.Skip(1))
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new();
        internal readonly List<Component> components = new();

        public GameObject(string name, Transform parent = null)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this, parent = parent });
            scene.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Only the object's own activeSelf is checked here, while Unity's Find also skips objects
        /// whose parents are inactive.
        /// </summary>
        public static GameObject Find(string path) =>
            scene.FirstOrDefault(o => o.activeSelf && PathOf(o.transform) == path);

        private static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name => gameObject.name;
    }

    public class Transform : Component
    {
        public Transform parent { get; internal set; }
        public Vector3 localPosition { get; set; }
    }

    public class MonoBehaviour : Component { }
}
