// Stand-in for the Unity engine's objects (UnityEngine): GameObject, its components and
// transforms, kept plain. A child keeps its local place relative to its parent; without a parent,
// local values are the world values.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.destroyed.Add(obj);
        }

        // Copies a GameObject, each component field by field; the copy joins the scene.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject may be passed here, and anything else throws at this cast, unlike
            // Unity, which also clones a component and returns the clone's matching component.
            GameObject src = (GameObject)original;
            GameObject copy = new GameObject(src.name + "(Clone)");
            copy.tag = src.tag;
            copy.layer = src.layer;
            copy.components.Clear();
            foreach (Component c in src.components)
            {
                // Fields are copied shallowly, so a list or array is shared with the original, and
                // children are not copied; Unity serializes fields and clones the whole hierarchy.
                Component k = (Component)c.Copy();
                k.gameObject = copy;
                if (k is MonoBehaviour) ((MonoBehaviour)k).started = false;
                if (k is Transform) copy.transform = (Transform)k;
                copy.components.Add(k);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        internal object Copy() { return MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        public List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public void SetActive(bool value) { active = value; }

        public static GameObject Find(string name)
        {
            return Engine.Live().Find(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Live().Find(g => g.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Live().FindAll(g => g.tag == tag).ToArray();
        }

        // A public GUIStyle, array or string field is never null, as Unity's serializer makes it.
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            foreach (FieldInfo f in typeof(T).GetFields())
            {
                if (f.IsStatic || f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
                else if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
            if (c is Transform && transform != null)
            {
                components.Remove(transform);
                ((Transform)(Component)c).position = transform.position;
            }
            if (c is Transform) transform = (Transform)(Component)c;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            if (!Engine.Call(this, methodName, value))
                Engine.Print("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Quaternion localRot = Quaternion.identity;
        Transform parentTransform;

        // Set by the scene builder; the child keeps its world place, as Unity's setter does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform = value;
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }
        public Quaternion rotation
        {
            get { return parent == null ? localRot : parent.rotation * localRot; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }
        public Quaternion localRotation { get { return localRot; } set { localRot = value.Normalized(); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRotation = Quaternion.Euler(value.x, value.y, value.z); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        internal bool IsChildOf(Transform t) { return this == t || parent != null && parent.IsChildOf(t); }

        public void Rotate(float x, float y, float z) { localRotation = localRot * Quaternion.Euler(x, y, z); }
        public void Translate(Vector3 v) { position = position + rotation * v; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public Vector3 TransformDirection(Vector3 v) { return rotation * v; }
        /// <summary>
        /// Scale is ignored here and in the position getter, while Unity's TransformPoint also
        /// applies the scale of the object and its parents.
        /// </summary>
        public Vector3 TransformPoint(Vector3 v) { return position + rotation * v; }

        public void LookAt(Vector3 point)
        {
            Vector3 d = point - position;
            float flat = Mathf.Sqrt(d.x * d.x + d.z * d.z);
            if (d.magnitude < 1e-5f) return;
            eulerAngles = new Vector3(-(float)Math.Atan2(d.y, flat) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }
    }

    // Its area is centred on anchoredPosition, in screen pixels from the bottom left.
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}
