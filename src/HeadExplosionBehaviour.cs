/*
 * Exploding head that starts raised to height 100 and jitters each frame while it steps through a
 * six-cell sprite strip. It then drops to the ground, spawns blood and turns on its sphere
 * collider, so any hero or unit touching it dies. Update switches the collider off once the final
 * frame has lasted 0.1 s.
 */
using System.Collections.Generic;

using UnityEngine;

public class HeadExplosionBehaviour : MonoBehaviour {

    public GameObject m_BloodEmitter;
	
	float m_Timer;
    int m_CurrentFrame;
    float m_TimePerFrame = 0.15f;
	int m_ShakeDirection = -1;
	
	// Use this for initialization
	void Start () {
		Vector3 pos = this.transform.position;
		pos.y = 100;
		this.transform.position = pos;
	}
	
	// Update is called once per frame
	void Update () {
		m_Timer += Time.deltaTime;
		HandleHeadExplosion();
        
        if(m_Timer > 0.1f && m_CurrentFrame == 6)
            this.gameObject.GetComponent<SphereCollider>().enabled = false;
	}

    private void HandleHeadExplosion()
    {
        if(m_CurrentFrame >= 6)
            return;
		
		Shake ();
	
        if (m_Timer >= m_TimePerFrame)
        {
            // The offset is taken before the increment, so the six steps show cells 0 through 5 at
            // 1/6 intervals.
            float animX = m_CurrentFrame*(1f/6f);
			
            m_CurrentFrame += 1;
            this.renderer.material.SetTextureOffset("_MainTex", new Vector2(animX,0));
			// From the fifth step on, each frame holds three times as long: 0.15 s becomes 0.45 s.
			if(m_CurrentFrame == 5)
				m_TimePerFrame *= 3;
			
			if(m_CurrentFrame == 6)
			{
				Vector3 pos = this.transform.position;
				pos.y = 4;
				this.transform.position = pos;
				pos.y = 3;
				Instantiate(m_BloodEmitter, pos, this.transform.rotation);
                this.gameObject.GetComponent<SphereCollider>().enabled = true;   
			}
			
            m_Timer = 0;
        }
	}
	
	void Shake(){
		Vector3 distance = new Vector3 ();
		// The direction flips on every call, so the head alternates between two points 2 units
		// apart on x and z instead of drifting.
		distance.x = 2 * m_ShakeDirection;
		distance.y = 0;
		distance.z = 2 * m_ShakeDirection;
		transform.position += distance;

		m_ShakeDirection *= -1;
	}

    void OnTriggerEnter(Collider coll){
        if(coll.gameObject.GetComponent<Hero>() != null)
		{
			coll.gameObject.GetComponent<Hero>().DestroyMe();
		}

        if(coll.gameObject.tag == "Unit")
        {
			Instantiate(m_BloodEmitter, coll.gameObject.transform.position, coll.gameObject.transform.rotation);
            Destroy(coll.gameObject);   
        }
    }

	public void Scream(List<AudioClip> sounds)
	{
		AudioSource player = this.gameObject.AddComponent<AudioSource>();
		 
		player.clip = sounds[Random.Range(0, sounds.Count)];
		
		player.Play ();
	}

}
