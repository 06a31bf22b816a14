// Stand-in for UnityEngine.GameObject (Unity engine): components, activity and the messages Unity
// sends when components are added or the object is (de)activated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool _activeSelf = true;

        /// <summary>True for an asset (a loaded prefab): it receives no messages until instantiated.</summary>
        internal bool isAsset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.Attach(this);
            components.Add(t);
            PlayerLoop.Register(this);
        }

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        /// <summary>
        /// Any integer is stored as the layer in this stub, whereas Unity accepts only 0 to 31 and
        /// reports an error for other values.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string can be set as the tag in this stub, unlike Unity, which throws for a tag not
        /// defined in the project's tags.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            var before = Hierarchy().Where(go => go.activeInHierarchy).ToList();
            _activeSelf = value;
            if (value)
            {
                PlayerLoop.Activate(this);
            }
            else
            {
                foreach (var go in before)
                {
                    PlayerLoop.Deactivated(go);
                }
            }
        }

        /// <summary>This object and all below it, parents first.</summary>
        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (var child in transform.children.ToList())
            {
                foreach (var go in child.gameObject.Hierarchy())
                {
                    yield return go;
                }
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType, true);
            component.Attach(this);
            components.Add(component);
            if (component is MonoBehaviour behaviour && !PlayerLoop.holdWake)
            {
                PlayerLoop.Added(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Hierarchy().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    var found = t.gameObject.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default;
        }
    }
}
