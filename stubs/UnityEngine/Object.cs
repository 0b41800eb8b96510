// Stand-in for the Unity engine: objects, game objects and their components, as far as the game's
// scripts use them. Engine.cs runs the frames.
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool m_TakenOut;

        internal virtual bool IsAlive() {
            return !m_TakenOut;
        }

        // As in Unity, an object that was taken out of the scene compares equal to null.
        public static bool operator ==(Object a, Object b) {
            bool aNull = (object)a == null || !a.IsAlive();
            bool bNull = (object)b == null || !b.IsAlive();
            if (aNull || bNull) {
                return aNull == bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public static Object Instantiate(Object original) {
            // Only game objects can be cloned here: passing a component throws
            // InvalidCastException. Unity's Instantiate instead clones the component's game object
            // and returns the copied component.
            GameObject go = (GameObject)original;
            return go.Clone(go.transform.position, go.transform.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            return ((GameObject)original).Clone(position, rotation);
        }

        // Taken out at the end of the frame.
        public static void Destroy(Object obj) {
            if (obj != null) {
                Engine.m_Destroyed.Add(obj);
            }
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> m_Components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.m_Scene.Add(this);
        }

        public T GetComponent<T>() where T : Component {
            foreach (Component component in m_Components) {
                if (component is T found) {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            m_Components.Add(component);
            return component;
        }

        internal GameObject Clone(Vector3 position, Quaternion rotation) {
            GameObject clone = (GameObject)MemberwiseClone();
            clone.name = name + "(Clone)";
            clone.m_TakenOut = false;
            clone.m_Components = new List<Component>();
            foreach (Component component in m_Components) {
                // Copy uses MemberwiseClone, so a clone's scripts share reference fields, such as
                // material lists, with the prefab. Unity's Instantiate gives serialized lists
                // copies of their own.
                Component copy = component.Copy();
                copy.gameObject = clone;
                clone.m_Components.Add(copy);
                if (copy is Transform cloneTransform) {
                    clone.transform = cloneTransform;
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.m_Scene.Add(clone);
            return clone;
        }

        public static GameObject Find(string name) {
            return Engine.m_Scene.Find(go => go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            return Engine.m_Scene.Find(go => go.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Engine.m_Scene.FindAll(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        internal bool m_Started;

        public Transform transform {
            get { return gameObject.transform; }
        }

        public Renderer renderer {
            get { return gameObject.GetComponent<Renderer>(); }
        }

        internal override bool IsAlive() {
            return !m_TakenOut && gameObject.IsAlive();
        }

        internal Component Copy() {
            Component copy = (Component)MemberwiseClone();
            copy.m_Started = false;
            return copy;
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        // Turns about the vertical axis to face the point, as the flat game needs.
        public void LookAt(Vector3 point) {
            Vector3 direction = point - position;
            if (direction.x == 0 && direction.z == 0) {
                return;
            }
            double half = System.Math.Atan2(direction.x, direction.z) / 2;
            rotation = new Quaternion(0, (float)System.Math.Sin(half), 0, (float)System.Math.Cos(half));
        }
    }
}
