/*
 * Holds animation timing fields and has empty start and update methods.
 */
using UnityEngine;

public class BurningCorpse : MonoBehaviour {
	float m_AnimTimer;
	float m_TimePerFrame = 0.08f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
