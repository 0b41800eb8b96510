/*
 * Tracks delivery progress by recording whether the hero is inside its trigger and whether an
 * assignment is carried. Each frame in which both hold, it counts a delivery, tells the interface
 * and plays the bonus sound. It also counts down from m_GoalTime to spawn the deadline wave and
 * removes the door once every assignment found at start is delivered.
 */
using System.Collections.Generic;

using UnityEngine;

public class SafeZoneBehaviour : MonoBehaviour {
	public bool m_HeroInSafeZone;
	public bool m_HeroHasAssignment;
	public List<GameObject> m_Assignments;
	int m_AssignmentNr;
	public GameObject m_Deadline;
	
	float m_Timer;
	public float m_GoalTime;
	// Use this for initialization
	void Start () {
		m_HeroInSafeZone = false;
		m_HeroHasAssignment = false;
		m_Assignments = new List<GameObject> ();
		GameObject[] assignments = GameObject.FindGameObjectsWithTag("Assignment");
		
		foreach (GameObject go in assignments){
			m_Assignments.Add(go);		
		}
		
		m_Timer = m_GoalTime;
		m_AssignmentNr = 0;
	}
	
	// Update is called once per frame
	void Update () {
		m_Timer -= Time.deltaTime;
		// The tag check keeps the wave to a single instance once the timer has passed zero.
		if(m_Timer <= 0 && GameObject.FindGameObjectWithTag("Deadline") == null)
			Instantiate(m_Deadline);
		
		if(m_AssignmentNr == m_Assignments.Count)
			Destroy (GameObject.Find("Door"));

		if (m_HeroInSafeZone && m_HeroHasAssignment) {
			m_AssignmentNr++;
			m_HeroHasAssignment = false;
			GameObject interfaceGO = GameObject.Find ("Interface");
			interfaceGO.GetComponent<Interface>().DeliverAssignment();
			GameObject.Find("Radio").GetComponent<Radio>().Bonus();
		}
	}
	
	void OnTriggerEnter(Collider coll){
		if (coll.gameObject.GetComponent<Hero> () != null) {
			m_HeroInSafeZone = true;
		}
	}
	
	void OnTriggerExit(Collider coll){
		if (coll.gameObject.GetComponent<Hero> () != null) {
			m_HeroInSafeZone = false;
		}
	}
	
	public void HeroTakesAssignment(){
		m_HeroHasAssignment = true;
	}
	
	public bool IsHeroDone(){
		return (m_AssignmentNr == m_Assignments.Count);
	}
}
