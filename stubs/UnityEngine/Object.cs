// A plain stand-in of the Unity engine's object model (UnityEngine), not the engine itself:
// only the members that the game's scripts call, with the behaviours they rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        [NonSerialized] internal bool mDestroyed;
        public string name;

        // a destroyed object compares equal to null, as in the engine
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.mDestroyed;
            bool bNull = (object)b == null || b.mDestroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original) { return Host.Copy(original, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Host.Copy(original, root => { root.position = position; root.rotation = rotation; });
        }

        /// <summary>
        /// Destroys at once and the object compares equal to null right after the call. The engine
        /// defers destruction to the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in new List<Transform>(go.transform.mChildren)) Destroy(child.gameObject);
                foreach (Component c in go.mComponents) c.mDestroyed = true;
                if (go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform);
                Host.sObjects.Remove(go);
            }
            else if (obj is Component c) c.gameObject.mComponents.Remove(c);
            obj.mDestroyed = true;
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            while (go.transform.mParent != null) go = go.transform.mParent.gameObject;
            go.mKeep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Host.sObjects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.mComponents) if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }
    }
#pragma warning restore CS0660, CS0661

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> mComponents = new List<Component>();
        [NonSerialized] internal bool mKeep;
        [NonSerialized] internal bool mAsset;
        [NonSerialized] internal bool mActive = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            mAsset = Host.sAssetMode;
            if (!mAsset) Host.sObjects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool active { get { return mActive && !mDestroyed; } set { mActive = value; } }
        public void SetActive(bool value) { mActive = value; }

        internal bool activeInHierarchy
        {
            get { return active && (transform.mParent == null || transform.mParent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.type) == null) AddComponent(req.type);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            mComponents.Add(c);
            Host.Awaken(c);
            return c;
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in mComponents) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public T[] GetComponents<T>() where T : class
        {
            List<T> list = new List<T>();
            foreach (Component c in mComponents) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> list = new List<T>();
            if (!activeInHierarchy) return list.ToArray();
            list.AddRange(GetComponents<T>());
            foreach (Transform child in transform.mChildren) list.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in mComponents.ToArray())
            {
                if (!c.mDestroyed) Host.Invoke(c, methodName, value);
            }
        }

        /// <summary>
        /// Matches the whole name only. The engine also reads a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.sObjects) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// A tag that matches nothing gives an empty array here. The engine throws when the tag is
        /// not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Host.sObjects) if (go.tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool mStarted;
        [NonSerialized] internal List<Host.Coroutine> mCoroutines = new List<Host.Coroutine>();

        public void StartCoroutine(string methodName, object value = null)
        {
            StartCoroutine((IEnumerator)Host.Invoke(this, methodName, value));
        }

        /// <summary>
        /// Returns nothing, unlike the engine, which returns a Coroutine that can be passed to
        /// StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Coroutine co = new Host.Coroutine { owner = this, routine = routine };
            if (co.Step()) mCoroutines.Add(co);
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform mParent;
        [NonSerialized] internal List<Transform> mChildren = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + mParent.rotation * localPosition; }
            set { localPosition = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * (value - mParent.position); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        // keeps the world position and rotation, as the engine does
        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                if (mParent != null) mParent.mChildren.Remove(this);
                mParent = value;
                if (value != null) value.mChildren.Add(this);
                position = pos;
                rotation = rot;
            }
        }

        public IEnumerator GetEnumerator() { return new List<Transform>(mChildren).GetEnumerator(); }
    }
}
