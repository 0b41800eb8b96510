/*
 * Player character. Each frame it zeroes the rigidbody velocity so physics cannot push it, reads
 * input into a direction and a speed, moves the transform directly, faces its heading and cycles a
 * four-cell walk strip. On death it tells the interface, then is replaced by an explosion.
 */
using System.Collections.Generic;

using UnityEngine;

public class Hero : MonoBehaviour  
{
	
	float m_Rotation;
	Vector3 m_Direction;
	Vector3 m_Velocity;
	
	public List<Material> m_Materials;
	
	public GameObject m_HeroExplosion;
	
	float m_AnimTimer;
	
	public float m_Speed = 100;
	public float m_Friction = 5;
	
	float m_TimePerFrame = 0.2f;

    // Use this for initialization
	public void Start () {
		int material = Random.Range (0, m_Materials.Count); 
        this.gameObject.GetComponent<MeshRenderer>().material = m_Materials[material];
	}

    // Update is called once per frame
    public void Update () 
    {
        this.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
		HandleInput();
		Move();
		HandleAnimation();
	}

   void HandleInput()
    {
		// Horizontal input
		if(Input.GetButton("Horizontal"))
		{
			m_Direction.x = Input.GetAxis("Horizontal");
			// Speed is set each frame, not accumulated, so while a key is held the step is
			// m_Speed*deltaTime; for example, 100*0.02 gives 2 units, which the axis value then
			// scales in Move.
			m_Velocity.x = m_Speed * Time.deltaTime; 
		}
		else
		{
			m_Velocity.x -= m_Friction*Time.deltaTime;
			m_Direction.x = 0;
		}
		
		//Vertical input
		if(Input.GetButton("Vertical"))
		{
			m_Direction.z = Input.GetAxis("Vertical");
			m_Velocity.z = m_Speed * Time.deltaTime;
		}
		else
		{
			m_Velocity.z -= m_Friction*Time.deltaTime;
			m_Direction.z = 0;
		}
		
		// Friction
		if(m_Velocity.x <= 0) {
			m_Velocity.x = 0;
        }

		if(m_Velocity.z <= 0) {
			m_Velocity.z = 0;	
		}		
    }
	
	void Move()
    {
		Vector3 dest;
		dest.x = m_Direction.x * m_Velocity.x;
		dest.y = 0;
		dest.z = m_Direction.z * m_Velocity.z;
		
		transform.position += dest;
			
		this.transform.LookAt(transform.position + m_Direction);
	}
	
	public void DestroyMe()
	{
		GameObject interfaceGO = GameObject.Find("Interface");

		interfaceGO.GetComponent<Interface>().SetMenuState((int)Interface.States.DEAD);
		
		Instantiate(m_HeroExplosion, this.transform.position,this.transform.rotation);
		Destroy(this.gameObject);
        // Destroy is deferred to the end of the frame, so this object is still valid here.
        this.gameObject.GetComponent<Collider>().enabled = false;
	}
	
	void HandleAnimation()
    {
		if(m_Direction.x == 0 && m_Direction.z == 0)
		{
			this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0,0));
			return;
		}
		
		m_AnimTimer += Time.deltaTime;
		
		if(m_AnimTimer >= m_TimePerFrame)
		{
			float animX = this.renderer.material.GetTextureOffset("_MainTex").x;
			
			animX += 0.25f;
			if(animX >= 1f)
			{
				animX = 0;	
			}
			
			this.renderer.material.SetTextureOffset("_MainTex", new Vector2(animX,0));
			m_AnimTimer = 0;
		}
		
	}
}
