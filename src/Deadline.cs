/*
 * Wave that plays its clip on spawn and slides along +x at 100 units per second. It maxes out the
 * stress of every unit it touches and kills the hero unless the hero stands in the safe zone with
 * every assignment delivered.
 */
using UnityEngine;

public class Deadline : MonoBehaviour {


	public AudioClip m_Audio;

	// Use this for initialization
	void Start () {
		AudioSource player = this.gameObject.AddComponent<AudioSource>();
		 
		player.clip = m_Audio;
		
		player.Play ();
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 dest = this.transform.position;
		dest.x += 100 * Time.deltaTime;
		this.transform.position = dest;
	}

	void OnTriggerEnter(Collider coll)
	{
		GameObject go = coll.gameObject;
		if (go.tag == "Unit") {
			go.GetComponent<Unit>().m_StressMeter = 100;
		}

		if (go.tag == "Hero") {

			SafeZoneBehaviour safeZone = GameObject.FindGameObjectWithTag("SafeZone").GetComponent<SafeZoneBehaviour>();
			if(!safeZone.m_HeroInSafeZone || !safeZone.IsHeroDone()){
				go.GetComponent<Hero>().DestroyMe();
			}

		}

	}
}
