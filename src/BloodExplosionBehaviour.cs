/*
 * Blood splash that plays a splat sound when spawned, then emits one particle per frame with a
 * randomly picked material until a random count is spent, and finally turns its emitter off after
 * a short delay.
 */
using System.Collections.Generic;

using UnityEngine;

public class BloodExplosionBehaviour : MonoBehaviour {
	public List<Material> m_Materials;
	public float m_EndTime = 0.1f;
	
	private float m_Timer;
	private int m_NrOfSplats;

	// Use this for initialization
	public void Start () {
		GameObject.Find ("Radio").GetComponent<Radio> ().Splat ();
		m_Timer = 0;
		this.gameObject.GetComponent<ParticleEmitter>().emit = true;
		this.gameObject.GetComponent<ParticleEmitter>().enabled = true;
		m_NrOfSplats = Random.Range ((int)this.gameObject.GetComponent<ParticleEmitter>().minEmission, (int)this.gameObject.GetComponent<ParticleEmitter>().maxEmission);
	}
	
	// Update is called once per frame
	public void Update () 
	{
		HandleEmitter ();
	}
    
    private void HandleEmitter()
    {
		if (!this.gameObject.GetComponent<ParticleEmitter> ().emit) {
			return;
		}

		// The count runs down to -1, so one more particle than the drawn number comes out; for
		// example, a draw of 3 gives 4 frames of emission.
		if (m_NrOfSplats >= 0) {
			int material = Random.Range(0, m_Materials.Count); 
			this.gameObject.GetComponent<ParticleRenderer>().material = m_Materials[material];
			this.gameObject.GetComponent<ParticleEmitter>().Emit(1);
			m_NrOfSplats--;
		}
		else {
			
			m_Timer += Time.deltaTime;
			if(m_Timer >= m_EndTime)
			{
				this.gameObject.GetComponent<ParticleEmitter>().emit = false;
				this.gameObject.GetComponent<ParticleEmitter>().enabled = false;
			}
		}
	}
}
