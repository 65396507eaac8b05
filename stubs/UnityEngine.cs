// Stand-in for the Unity engine (UnityEngine), written from the scripts' calls: objects, components,
// hierarchy and activation. Nothing is drawn; EngineLoop plays Unity's frame loop for the host.
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661

namespace UnityEngine
{
    public class Object
    {
        private string objectName = string.Empty;
        internal bool destroyed = false;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        //------------------------------------------------------
        // false for null and for what the scene's reload destroyed, as in Unity
        static public implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        static public bool operator ==(Object a, Object b) { return (a || b) ? ReferenceEquals(a, b) : true; }
        static public bool operator !=(Object a, Object b) { return !(a == b); }

        //------------------------------------------------------
        static public GameObject Instantiate(GameObject original) { return original.Copy(original.name + "(Clone)", null); }

        static public T[] FindObjectsOfType<T>() where T : Object
        {
            // This searches only components, so FindObjectsOfType<GameObject> gives an empty array
            // in this stub, unlike Unity, which returns the active GameObjects.
            return EngineLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }
    //------------------------------------------------------
    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private bool active = true;

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

        // a RectTransform among the components takes the place of the Transform, as in Unity
        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            transform = (Transform)Attach(componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in componentTypes.Where(t => t != typeof(RectTransform))) AddComponent(type);
            EngineLoop.objects.Add(this);
        }

        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type) { return Attach((Component)Activator.CreateInstance(type)); }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // the copy of Instantiate: its components with their fields, and its children
        internal GameObject Copy(string copyName, Transform parent)
        {
            // The copy gets a plain Transform even when the original has a RectTransform, unlike
            // Unity's Instantiate, which keeps the RectTransform.
            GameObject copy = new GameObject(copyName);
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            copy.active = active;
            foreach (Component component in components.Where(c => c != transform)) copy.Attach(component.Copy());
            foreach (Transform child in transform.children) child.gameObject.Copy(child.name, copy.transform);
            return copy;
        }
    }
    //------------------------------------------------------
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// This is a shallow clone, so fields that point to objects inside the copied hierarchy
        /// still point to the originals, whereas Unity's Instantiate redirects them to the copies.
        /// </summary>
        internal Component Copy() { return (Component)MemberwiseClone(); }
    }
    //------------------------------------------------------
    public class Behaviour : Component
    {
        public bool enabled = true;
    }
    //------------------------------------------------------
    public class MonoBehaviour : Behaviour
    {
    }
    //------------------------------------------------------
    public class Transform : Component
    {
        private Transform parentTransform = null;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // a new parent keeps the world position and rotation
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                if (parentTransform) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value) value.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            // This ignores the parent's scale, unlike Unity, where a scaled parent also scales its
            // children's world offset.
            get { return parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition; }
            set { localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value; }
        }

        public Quaternion rotation
        {
            get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
            set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            double pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)), yaw = Math.Atan2(d.x, d.z);
            rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
        }
    }
    //------------------------------------------------------
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = Vector2.zero;
    }
    //------------------------------------------------------
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
    }
    //------------------------------------------------------
    public class PhysicMaterial : Object
    {
    }
    //------------------------------------------------------
    public class Sprite : Object
    {
    }
}
