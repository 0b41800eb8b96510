// Stand-in for the Unity engine's player loop. Not part of Unity: the calls the host program and the
// tests drive it with are all here (register level builders, mark prefabs, hold buttons, run a frame,
// read what was shown and heard).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        public static Dictionary<int, Action> Levels = new Dictionary<int, Action>();
        public static int Level;
        public static float LevelTime;
        // Buttons held in the coming frames, each with its axis value.
        public static Dictionary<string, float> Held = new Dictionary<string, float>();
        // What OnGUI drew in the last frame.
        public static List<(Rect rect, string text)> Shown = new List<(Rect, string)>();
        // Names of the clips played, until the caller clears it.
        public static List<string> Heard = new List<string>();

        internal static List<GameObject> m_Scene = new List<GameObject>();
        internal static List<Object> m_Destroyed = new List<Object>();
        internal static HashSet<string> m_HeldBefore = new HashSet<string>();
        internal static int? m_LevelToLoad;
        static HashSet<(Collider, Collider)> m_Touching = new HashSet<(Collider, Collider)>();

        public static IReadOnlyList<GameObject> Objects {
            get { return m_Scene; }
        }

        // A prefab is kept out of the scene: it never starts or updates and no Find sees it.
        public static void Prefab(GameObject go) {
            m_Scene.Remove(go);
        }

        public static void Load(int level) {
            m_Destroyed.AddRange(m_Scene);
            TakeOutDestroyed();
            m_Touching.Clear();
            Level = level;
            LevelTime = 0;
            Levels[level]();
        }

        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            LevelTime += deltaTime;
            GameObject[] objects = m_Scene.ToArray();
            foreach (MonoBehaviour script in Scripts(objects)) {
                if (!script.m_Started && script.enabled) {
                    script.m_Started = true;
                    Call(script, "Start");
                }
            }
            Send(objects, "Update");
            // Here trigger messages come after Update and need no Rigidbody. Unity sends them from
            // its physics step, which runs before Update, and only when one of the two objects has
            // a Rigidbody.
            Triggers();
            Shown.Clear();
            // OnGUI runs once per frame here, while Unity calls it once for each GUI event, at
            // least layout and repaint.
            Send(objects, "OnGUI");
            TakeOutDestroyed();
            m_HeldBefore = new HashSet<string>(Held.Keys);
            if (m_LevelToLoad is int level) {
                m_LevelToLoad = null;
                Load(level);
            }
        }

        static void Send(GameObject[] objects, string message) {
            foreach (MonoBehaviour script in Scripts(objects)) {
                if (script.m_Started && script.enabled) {
                    Call(script, message);
                }
            }
        }

        static IEnumerable<MonoBehaviour> Scripts(GameObject[] objects) {
            foreach (GameObject go in objects) {
                foreach (Component component in go.m_Components.ToArray()) {
                    if (component is MonoBehaviour script) {
                        yield return script;
                    }
                }
            }
        }

        static void Triggers() {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in m_Scene) {
                foreach (Component component in go.m_Components) {
                    if (component is Collider collider && collider.enabled) {
                        colliders.Add(collider);
                    }
                }
            }
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) {
                        touching.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in touching) {
                if (!m_Touching.Contains((a, b))) {
                    Tell(a, b, "OnTriggerEnter");
                }
            }
            // As in Unity, a collider that is disabled or destroyed while touching gets no exit.
            foreach ((Collider a, Collider b) in m_Touching) {
                if (!touching.Contains((a, b)) && a != null && b != null && a.enabled && b.enabled) {
                    Tell(a, b, "OnTriggerExit");
                }
            }
            m_Touching = touching;
        }

        /// <summary>
        /// Every collider, spheres and capsules too, is tested as an axis-aligned box, and boxes
        /// that only touch do not count as overlapping. Unity tests the real shapes.
        /// </summary>
        static bool Overlap(Collider a, Collider b) {
            Vector3 distance = a.transform.position - b.transform.position;
            Vector3 reach = a.HalfSize() + b.HalfSize();
            return Math.Abs(distance.x) < reach.x && Math.Abs(distance.y) < reach.y && Math.Abs(distance.z) < reach.z;
        }

        static void Tell(Collider a, Collider b, string message) {
            foreach (MonoBehaviour script in Scripts(new[] { a.gameObject })) {
                Call(script, message, b);
            }
            foreach (MonoBehaviour script in Scripts(new[] { b.gameObject })) {
                Call(script, message, a);
            }
        }

        static void TakeOutDestroyed() {
            while (m_Destroyed.Count > 0) {
                Object obj = m_Destroyed[0];
                m_Destroyed.RemoveAt(0);
                if (obj.m_TakenOut) {
                    continue;
                }
                obj.m_TakenOut = true;
                if (obj is GameObject go) {
                    m_Scene.Remove(go);
                    foreach (MonoBehaviour script in Scripts(new[] { go })) {
                        Call(script, "OnDestroy");
                    }
                } else if (obj is Component component) {
                    component.gameObject.m_Components.Remove(component);
                    if (component is MonoBehaviour script) {
                        Call(script, "OnDestroy");
                    }
                }
            }
        }

        // Messages are found by name, private ones too; a script's exception is reported and the
        // frame goes on.
        static void Call(MonoBehaviour script, string message, params object[] args) {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) {
                return;
            }
            try {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            } catch (TargetInvocationException e) {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
