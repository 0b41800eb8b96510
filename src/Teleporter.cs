/*
 * When an object tagged Hero enters, level 1 loads scene index 2 and level 2 switches the
 * Interface menu to credits; any other m_Level does nothing.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour {
    public int m_Level = 0;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    void OnTriggerEnter(Collider coll) {
        if (coll.gameObject.tag == "Hero") {
            if (m_Level == 1) {
                Application.LoadLevel(2);
            }

            if (m_Level == 2) {
                GameObject.Find("Interface").GetComponent<Interface>().SetMenuState((int)Interface.States.CREDITS);
            }
        }
    }
}
