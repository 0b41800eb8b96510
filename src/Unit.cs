/*
 * Simulates one wandering unit: it walks zone to zone through the shared Zone graph, builds stress
 * until it explodes, and once set on fire runs at speed 200, spreads fire by contact and becomes a
 * corpse after five seconds. A spawner must call SetZones before the first Update, since Move and
 * CreateRandomTarget index m_Zones. m_StressMeter counts stress toward 100 while not burning, then
 * seconds of burning once a fire starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Unit : MonoBehaviour {
    public Vector3 m_Target;
    List<Zone> m_Zones;

    int m_PreviousZone = 0;

    public int m_CurrentZone { get; private set; }

    public int m_Speed = 50;

    public float m_StressMeter;
    float m_StressTolerance;
    public GameObject m_Explosion;

    public bool m_DoNotStress = false;
    public GameObject m_Fire;
    public GameObject m_FlameCorpse;
    public GameObject m_FlamesOnTop;
    GameObject m_MyFlame;

    public bool m_OnFire;

    public bool m_IsMoving = true;

    public List<Material> m_Materials;

    float m_AnimTimer;
    float m_TimePerFrame = 0.2f;

	// Use this for initialization
	void Start () {
        m_Speed = Random.Range(40, 80);    
        m_StressMeter = 0.0f;
        m_StressTolerance = Random.Range(10, 300);
        m_StressTolerance /= 100;
        m_OnFire = false;
        int t_Material = Random.Range(0, m_Materials.Count);
        this.gameObject.GetComponent<MeshRenderer>().material = m_Materials[t_Material];
	}

    void OnDestroy() {
        Destroy(m_MyFlame);
    }

    public void SetZones(List<Zone> zones, int currentZone) {
        m_Zones = zones;
        // Both calls move m_CurrentZone on, so the unit appears in a neighbour of the zone passed
        // in and first heads for a neighbour of that one.
        m_CurrentZone = currentZone;
        this.transform.position = CreateRandomTarget();
        m_Target = CreateRandomTarget();
    }

	// Update is called once per frame
	void Update () {
        Move();
        HandleStress();
        HandleAnimation();
        HandleFire();
	}

    void Move() {
        this.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        if (m_IsMoving) {
            Vector3 t_MoveVector;

            Vector3 _VectorDiff = m_Target - this.transform.position;
            _VectorDiff.Normalize();

            t_MoveVector = _VectorDiff * m_Speed * Time.deltaTime;
            this.transform.position += t_MoveVector;
            this.transform.LookAt(m_Target);

            if (IsAtTarget()) {
                m_Target = CreateRandomTarget();
            }
        }
    }

    bool IsAtTarget() {
        if(Vector3.Distance(this.transform.position, m_Target) < 10) {
            return true;
        }
        return false;
    }

    public Vector3 CreateRandomTarget() {
        m_PreviousZone = m_CurrentZone;
        // m_PreviousZone was just set to the zone being left, so GetNeighbour avoids staying in
        // the same zone rather than returning to the one visited before; a zone with no neighbour
        // list keeps the unit where it is.
        m_CurrentZone = m_Zones[m_CurrentZone].GetNeighbour(m_PreviousZone);
        
         /// Get Random point in zone
        int x_point, z_point;

        Rect t_Zone = m_Zones[m_CurrentZone].GetRectangle();
        // Float Random.Range includes both ends and the int cast truncates; a zone at x -250 with
        // width 200 gives x in -245..-55.
        x_point = (int)Random.Range(t_Zone.x + 5,
            (t_Zone.x + t_Zone.width) - 5);

        z_point = (int) Random.Range(t_Zone.y + 5,
            (t_Zone.y + t_Zone.height) - 5);

        return new Vector3(x_point, 10.0f, z_point);
    }

    void ShouldIStop() {
        float t_Chance = Random.Range(0, 100);
        if (t_Chance > 50) {
            m_IsMoving = !m_IsMoving;
            m_Target = CreateRandomTarget();
        }
    }
    
    void HandleStress() {
        if (!m_OnFire) {
            // The integer roll 0 to 499 becomes 0 to 4.99, about 2.5 on average, while tolerance
            // is 0.10 to 2.99; with tolerance 1.0 stress reaches 100 in about 40 seconds, with 0.1
            // in about 4.
            float t_RandomFactor = Random.Range(0, 500);
            t_RandomFactor /= 100;

            if (m_DoNotStress == false) {
                m_StressMeter += Time.deltaTime * t_RandomFactor / m_StressTolerance;
            }

            if (m_StressMeter >= 100) {
                GameObject.Find("Radio").GetComponent<Radio>().MaleScream();

                Vector3 t_Pos = this.transform.position;
                t_Pos.y = 12.0f;
                Instantiate(m_Explosion, t_Pos, this.transform.rotation);
                Destroy(this.gameObject);
            }
        }
    }

    void HandleFire() {
        if (m_OnFire) {
            m_StressMeter += Time.deltaTime;
            // StartFire and SetOnFire reset the meter, so the corpse appears after five seconds of
            // burning.
            if (m_StressMeter >= 5) {
                Destroy(m_MyFlame);
                Vector3 t_Pos = this.transform.position;
                t_Pos.y = 8;
                Instantiate(m_FlameCorpse, t_Pos, this.transform.rotation);
                Destroy(this.gameObject);

            }

            m_MyFlame.transform.position = this.transform.position;
        }
    }

    public void StartFire() {
        if (!m_OnFire) {
            GameObject.Find("Radio").GetComponent<Radio>().MaleScream();

            m_OnFire = true;
            GameObject _obj = (GameObject)Instantiate(m_Fire);

            // Only StartFire makes the collider a trigger, which lets this unit receive
            // OnTriggerEnter from the units and hero it touches; units lit by SetOnFire skip this
            // step.
            this.gameObject.GetComponent<CapsuleCollider>().isTrigger = true;
            m_MyFlame = _obj;

            m_StressMeter = 0.0f;

            m_Speed = 200;
        }
    }
    public void SetOnFire() {
        if (!m_OnFire) {

            GameObject.Find("Radio").GetComponent<Radio>().MaleScream();

            m_OnFire = true;
            GameObject _obj = (GameObject)Instantiate(m_Fire);

            m_MyFlame = _obj;

            m_StressMeter = 0.0f;

            m_Speed = 200;
        }
    }

    /// <summary>
    /// Only a burning unit acts on contact: other units catch fire through SetOnFire, whose on-fire
    /// guard stops repeat contacts from spawning extra flames, and a Hero is destroyed.
    /// </summary>
    void OnTriggerEnter(Collider coll) {
        if (m_OnFire) {
            if (coll.gameObject.tag == "Unit") {
                coll.gameObject.GetComponent<Unit>().SetOnFire();
            } else if (coll.gameObject.GetComponent<Hero>() != null) {
                coll.gameObject.GetComponent<Hero>().DestroyMe();
            }
        }
    }

    void HandleAnimation() {
        if (!m_IsMoving) {
            renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
            return;
        }

        m_AnimTimer += Time.deltaTime;
        if (m_AnimTimer >= m_TimePerFrame) {
            // Steps a quarter of the strip every 0.2 seconds through offsets 0, 0.25, 0.5 and
            // 0.75; a stopped unit shows frame 0.
            float t_VecX = renderer.material.GetTextureOffset("_MainTex").x;
            
            t_VecX += 0.25f;
            if (t_VecX >= 1.0f) {
                t_VecX = 0.0f;
            }

            renderer.material.SetTextureOffset("_MainTex", new Vector2(t_VecX, 0));

            m_AnimTimer = 0;
        }
    }
}
