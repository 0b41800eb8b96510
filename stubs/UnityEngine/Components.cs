// Stand-in for the Unity engine: assets and built-in components. Nothing is drawn and no sound is
// played: materials keep their texture offsets, emitters count particles, sources record what is heard.
using System.Collections.Generic;

namespace UnityEngine {
    public class Texture : Object {
    }

    public class AudioClip : Object {
    }

    public class Material : Object {
        Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

        public Material() {
        }

        public Material(Material source) {
            name = source.name;
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) {
            m_Offsets[propertyName] = offset;
        }

        public Vector2 GetTextureOffset(string propertyName) {
            Vector2 offset;
            return m_Offsets.TryGetValue(propertyName, out offset) ? offset : new Vector2();
        }
    }

    public class Renderer : Component {
        Material m_Material;
        bool m_OwnsMaterial;

        // Reading it gives this renderer its own copy of the material it was given, as in Unity.
        public Material material {
            get {
                if (!m_OwnsMaterial) {
                    m_Material = (object)m_Material == null ? new Material() : new Material(m_Material);
                    m_OwnsMaterial = true;
                }
                return m_Material;
            }
            set {
                m_Material = value;
                m_OwnsMaterial = false;
            }
        }
    }

    public class MeshRenderer : Renderer {
    }

    public class ParticleRenderer : Renderer {
    }

    public class ParticleEmitter : Component {
        public bool emit;
        public bool enabled = true;
        public float minEmission;
        public float maxEmission;
        public int particleCount;

        public void Emit(int count) {
            particleCount += count;
        }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;

        public void Play() {
            Engine.Heard.Add(clip.name);
        }
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
    }

    // Triggers are found by Engine from the box around each collider's object.
    public abstract class Collider : Component {
        public bool enabled = true;
        public bool isTrigger;

        internal abstract Vector3 HalfSize();
    }

    public class CapsuleCollider : Collider {
        public float radius = 0.5f;

        internal override Vector3 HalfSize() {
            return new Vector3(radius, radius, radius);
        }
    }

    public class SphereCollider : Collider {
        public float radius = 0.5f;

        internal override Vector3 HalfSize() {
            return new Vector3(radius, radius, radius);
        }
    }

    public class BoxCollider : Collider {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 HalfSize() {
            return size * 0.5f;
        }
    }
}
