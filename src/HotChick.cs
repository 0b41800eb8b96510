/*
 * Decoy that runs from zone to zone for a limited time, pulling nearby crowds after it. SetZones
 * must be called after spawn to place it and choose its first target. Each Update moves it
 * straight toward that target, picks a new one in a neighbouring zone when within 10 units, and
 * points every unit in its own or an adjacent zone at its position. When m_RunTimer expires it
 * sends those units to random targets at random speeds and explodes.
 */
using UnityEngine;
using System.Collections.Generic;

public class HotChick : MonoBehaviour 
{
    public float m_RunTimer = 5f;
	public int m_Speed = 50;
	float m_Timer;
    List<Unit> m_Units;
	public Vector3	m_Target;
	List<Zone> m_Zones;
	int m_CurrentZone;
	int m_PreviousZone;
	
	public List<Material> m_Materials;

	float m_TimePerFrame = 0.2f;
	float m_AnimTimer;
	
	public GameObject m_Explosion;

	List<Unit> m_FollowingUnits;
	// Use this for initialization
    private void Start()
    {
		m_FollowingUnits = new List<Unit> ();
        m_Units = new List<Unit>();
        GameObject[] units = GameObject.FindGameObjectsWithTag("Unit");

        foreach (GameObject go in units)
        {
            m_Units.Add(go.GetComponent<Unit>());        
        }
		
		int material = Random.Range (0, m_Materials.Count); 
        this.gameObject.GetComponent<MeshRenderer>().material = m_Materials[material];
    }

    // Update is called once per frame
    private void Update()
    {
		m_Timer += Time.deltaTime;
		if(m_Timer >= m_RunTimer)
		{
			DestroyMe();
			return;
		}

        this.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
		
		Vector3 dest;
		Vector3 direction = m_Target - this.transform.position;
		
		direction.Normalize();
		
		dest = direction * m_Speed*Time.deltaTime;
		
		this.transform.position += dest;
		this.transform.LookAt (m_Target);
		
		if(IsAtTarget())
			m_Target = CreateRandomTarget();

		PullEverythingCloser ();
		
		HandleAnimation();
	}
	
	bool IsAtTarget(){
		if( Vector3.Distance(this.transform.position, m_Target) < 10)
			return true;
		
		return false;
	}
	
	public void SetZones(List<Zone> zones, int currentZone)
	{
		m_Zones = zones;
		m_CurrentZone = currentZone;
		
		// Each call moves m_CurrentZone forward through GetNeighbour, so the spawn point and the
		// first target come from successive zones.
		this.transform.position = CreateRandomTarget ();
		m_Target = CreateRandomTarget();
	}
	
	Vector3 CreateRandomTarget(){
		int x, z;
		m_PreviousZone = m_CurrentZone;
		
		// Get a non blocked neighbour
		m_CurrentZone = m_Zones[m_CurrentZone].GetNeighbour(m_PreviousZone);

		// The 5-unit margin keeps points inside the zone rect; a rect at x 100 with width 40 gives
		// x in 105..135. The rect's height maps to world z, and y is fixed at 10.
		x = (int)Random.Range(m_Zones[m_CurrentZone].GetRectangle().x + 5, m_Zones[m_CurrentZone].GetRectangle().x + m_Zones[m_CurrentZone].GetRectangle().width - 5);
		z = (int)Random.Range(m_Zones[m_CurrentZone].GetRectangle().y + 5, m_Zones[m_CurrentZone].GetRectangle().y + m_Zones[m_CurrentZone].GetRectangle().height- 5 );
		
		return new Vector3(x, 10, z);
	}
	
	void HandleAnimation()
    {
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

	void PullEverythingCloser()
	{
		// The list is rebuilt every frame, so DestroyMe releases only the units that were
		// following at the last update.
		m_FollowingUnits.Clear ();

		List<int> neighbour = m_Zones [m_CurrentZone].m_Neighbour;

        foreach (Unit unit in m_Units)
        {
            if(unit != null)
            {
                if(neighbour.Contains(unit.m_CurrentZone) || unit.m_CurrentZone == m_CurrentZone)
                {
                    m_FollowingUnits.Add(unit);                    
                }
            }
        }

        foreach (Unit followingUnit in m_FollowingUnits)
        {
            followingUnit.m_Target = this.transform.position;
            followingUnit.m_Speed=100;
        }
    }
	
	void DestroyMe(){
		GameObject.Find("Radio").GetComponent<Radio>().FemaleScream();

		foreach (Unit followingUnit in m_FollowingUnits)
		{
			followingUnit.m_Target = followingUnit.CreateRandomTarget();
			followingUnit.m_Speed=Random.Range(40, 80);
		}

		Vector3 pos = this.gameObject.transform.position;
		pos.y = 0;
		Instantiate(m_Explosion, pos, this.gameObject.transform.rotation);
		Destroy (this.gameObject);
	}

}
