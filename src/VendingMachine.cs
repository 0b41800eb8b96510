/*
 * Counts how long an object tagged Hero stays inside the machine's trigger and, after
 * m_DetonateTimer seconds, freezes the hero by zeroing its speed and plays a seven-frame explosion
 * by shifting the texture offset.
 */
using UnityEngine;

public class VendingMachine : MonoBehaviour {
    float m_Timer;
    public float m_DetonateTimer = 5.0f;

    bool m_HeroInRange;

    float m_AnimTimer = 0;
    float m_TimePerFrame = 0.05f;
    bool m_Exploding = false;

	// Use this for initialization
	void Start () {
        m_AnimTimer = 0;
        m_HeroInRange = false;
        m_Timer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
        Tick();

        if (m_Exploding) {
            HandleAnimation();
        }
	}

    void Tick() {
        if (m_HeroInRange) {
            m_Timer += Time.deltaTime;

            if (m_Timer >= m_DetonateTimer && !m_Exploding) {
                Explode();
            }
        }
    }

    void Explode() {
        if (GameObject.FindGameObjectWithTag("Hero") != null) {
            Hero t_Hero = GameObject.FindGameObjectWithTag("Hero").GetComponent<Hero>();
            t_Hero.m_Speed = 0;
        }
        m_Exploding = true;
    }

    void HandleAnimation() {
        m_AnimTimer += Time.deltaTime;
        if (m_AnimTimer >= m_TimePerFrame) {
            float t_VecX = renderer.material.GetTextureOffset("_MainTex").x;

            // Each 0.05 s step moves one seventh of the strip; once past the end the hero is
            // destroyed and the offset is held at six sevenths, so the last frame and the destroy
            // check repeat on every following step.
            t_VecX += 0.14285715f;
            if (t_VecX >= 1.0f) {
                if (GameObject.FindGameObjectWithTag("Hero") != null) { 
                    GameObject.FindGameObjectWithTag("Hero").GetComponent<Hero>().DestroyMe();
                }
                t_VecX = 0.85714287f;
            }

            renderer.material.SetTextureOffset("_MainTex", new Vector2(t_VecX, 0));

            m_AnimTimer = 0;
        }
    }

    void OnTriggerEnter(Collider coll) {
        if (coll.gameObject.tag == "Hero") {
            m_HeroInRange = true;
            // Re-entering restarts the countdown, so only an uninterrupted stay of m_DetonateTimer
            // seconds triggers Explode.
            m_Timer = 0.0f;
        }
    }

    void OnTriggerExit(Collider coll) {
        if (coll.gameObject.tag == "Hero") {
            m_HeroInRange = false;
        }
    }
}
