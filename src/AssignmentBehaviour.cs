/*
 * Hands the hero an assignment on contact, but only while the safe zone reports none is carried;
 * it then removes itself and plays the bonus sound.
 */
using UnityEngine;

public class AssignmentBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {	
	}

	void OnTriggerEnter(Collider coll){
		if (coll.gameObject.GetComponent<Hero> () != null) {
			if(!GameObject.FindGameObjectWithTag("SafeZone").GetComponent<SafeZoneBehaviour>().m_HeroHasAssignment){
				GameObject.FindGameObjectWithTag("SafeZone").GetComponent<SafeZoneBehaviour>().HeroTakesAssignment();
				Destroy(this.gameObject);
				GameObject.Find("Radio").GetComponent<Radio>().Bonus();
			}
		}
	}


}
