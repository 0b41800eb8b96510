/*
 * Walks a character around a fixed square centred on the object tagged SafeZone, visiting its four
 * corners in order, and plays a four-frame walk cycle by shifting the texture offset. Movement
 * happens only while m_IsMoving is set, moves the transform directly at a random speed of 40 to
 * 79, and takes the next corner once within 2 units of the current one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Teacher : MonoBehaviour {

    public Vector3 m_Target;
    public bool m_IsMoving = false;
    public List<Material> m_Materials;

    /// <summary>
    /// Holds the corner the next CreateRandomTarget call returns before it advances; Start resets
    /// it to 0, so the first target is down-left.
    /// </summary>
    public int m_Pos = 0; // 0 = Down-left, 1 = Up-Left, 2 = Up-Right, 3 = Down-Right
    public int m_Speed = 50;

    float m_AnimTimer;
    float m_TimePerFrame = 0.2f;

	// Use this for initialization
	void Start () {
        m_Speed = Random.Range(40, 80);
        int t_Material = Random.Range(0, m_Materials.Count);
        this.gameObject.GetComponent<MeshRenderer>().material = m_Materials[t_Material];
        m_Pos = 0;
        m_Target = CreateRandomTarget();
	}

    void OnDestroy() {
    }

	// Update is called once per frame
	void Update () {
        Move();
        HandleAnimation();
	}

    void Move() {
        // Velocity is cleared every frame so physics cannot push the body while the transform is
        // moved by hand.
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

    private bool IsAtTarget() {
        if(Vector3.Distance(this.transform.position, m_Target) < 2) {
            return true;
        }
        return false;
    }

    public Vector3 CreateRandomTarget() {
        Vector3 t_Pos = GameObject.FindGameObjectWithTag("SafeZone").transform.position;
		
		// Corners lie 30 units either side of the safe zone in x and z: with the safe zone at
		// (100, 0, 100) targets cycle (70,70), (70,130), (130,130), (130,70) in x and z.
		t_Pos -= new Vector3(30.0f, 0, 30.0f);
		
		if(m_Pos == 1) {
			t_Pos += new Vector3(0, 0, 60.0f);
			m_Pos++;
		}
		else if(m_Pos == 2) {
			t_Pos += new Vector3(60.0f, 0, 60.0f);
			m_Pos++;
		}
		else if(m_Pos == 3) {
			t_Pos += new Vector3(60.0f, 0, 0);
			m_Pos = 0;
		}
		else if (m_Pos == 0) {
			m_Pos = 1;
		}
        // Keeping the target at the teacher's own height keeps movement level and LookAt turning
        // only horizontally.
        t_Pos.y = this.transform.position.y;

		return t_Pos;
    }

    void HandleAnimation() {
        if (!m_IsMoving) {
            renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 0));
            return;
        }

        m_AnimTimer += Time.deltaTime;
        if (m_AnimTimer >= m_TimePerFrame) {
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
