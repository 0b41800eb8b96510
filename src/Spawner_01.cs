/*
 * Builds a fixed map of rectangular Zone areas on the ground plane, spawns a crowd of Unit objects
 * that wander through it, and then rolls every frame either to set one unit on fire or to spawn a
 * single HotChick. A zone's id is its position in m_Zones, so the order of the Add calls fixes the
 * numbers passed to AddNeighbour. Start must finish the list before any SetZones call, because
 * units and the HotChick keep a reference to this same list and index into it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spawner_01 : MonoBehaviour {
    public GameObject m_Unit;
    public GameObject m_HotChick;

    /// <summary>
    /// Shared zone graph, built once in Start and handed to every spawned Unit and HotChick, so it
    /// must not be rebuilt or reordered afterwards.
    /// </summary>
    List<Zone> m_Zones;

    public int m_NrOfUnits = 100;

    void Start () {
	    m_Zones = new List<Zone>();

        /// TOP ROW ===============================

        Zone t_Zone = new Zone(-250, 300, 200, 100);
        // Zone 0: Unit reads the arguments as low x, low z, width and depth, so this zone spans x
        // -250..-50 and z 300..400, and its only exit is zone 2.
        t_Zone.AddNeighbour(2);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(150, 300, 150, 100);
        t_Zone.AddNeighbour(5);
        t_Zone.AddNeighbour(6);
        m_Zones.Add(t_Zone);

        /// SECOND ROW ===============================

        t_Zone = new Zone(-250, 150, 200, 150);
        // Zone 2 is a hub for the upper left; ids 7, 8 and 9 refer to zones added further down,
        // which works because neighbours are looked up only after Start has added all 27 zones.
        t_Zone.AddNeighbour(0);        
        t_Zone.AddNeighbour(3);
        t_Zone.AddNeighbour(7);
        t_Zone.AddNeighbour(8);
        t_Zone.AddNeighbour(9);

        m_Zones.Add(t_Zone);

        t_Zone = new Zone(-50, 150, 100, 150);
        t_Zone.AddNeighbour(2);
        t_Zone.AddNeighbour(4);
        t_Zone.AddNeighbour(9);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(50, 150, 100, 150);
        t_Zone.AddNeighbour(3);
        t_Zone.AddNeighbour(5);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(150, 150, 50, 150);
        t_Zone.AddNeighbour(1);
        t_Zone.AddNeighbour(4);
        t_Zone.AddNeighbour(6);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(200, 150, 100, 150);
        t_Zone.AddNeighbour(1);
        t_Zone.AddNeighbour(5);
        t_Zone.AddNeighbour(11);
        m_Zones.Add(t_Zone);


        /// THIRD ROW ===============================
        t_Zone = new Zone(-250, 50, 100, 100);
        t_Zone.AddNeighbour(2);
        t_Zone.AddNeighbour(8);
        t_Zone.AddNeighbour(12);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(-150, 50, 50, 100);
        t_Zone.AddNeighbour(2);
        t_Zone.AddNeighbour(7);
        t_Zone.AddNeighbour(9);
        t_Zone.AddNeighbour(10);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(-100, 100, 150, 50);
        t_Zone.AddNeighbour(2);
        t_Zone.AddNeighbour(3);
        t_Zone.AddNeighbour(8);
        t_Zone.AddNeighbour(10);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(-100, 50, 150, 50);
        t_Zone.AddNeighbour(8);
        t_Zone.AddNeighbour(9);
        t_Zone.AddNeighbour(13);
        t_Zone.AddNeighbour(14);
        t_Zone.AddNeighbour(15);
        m_Zones.Add(t_Zone);


        t_Zone = new Zone(200, -50, 100, 200);
        // Zone 11 lists a single neighbour, so a unit arriving here always moves on to zone 6
        // next; a zone's list only governs where units go when they leave it.
        t_Zone.AddNeighbour(6);
        m_Zones.Add(t_Zone);


        /// FOURTH ROW ===============================
        t_Zone = new Zone(-250, -50, 100, 100);
        t_Zone.AddNeighbour(7);
        t_Zone.AddNeighbour(17);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(-100, -100, 100, 150);
        t_Zone.AddNeighbour(10);
        t_Zone.AddNeighbour(14);
        t_Zone.AddNeighbour(18);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(0, -50, 50, 100);
        t_Zone.AddNeighbour(10);
        t_Zone.AddNeighbour(13);
        t_Zone.AddNeighbour(15);
        t_Zone.AddNeighbour(18);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(50, -50, 100, 150);
        t_Zone.AddNeighbour(10);
        t_Zone.AddNeighbour(14);
        t_Zone.AddNeighbour(18);
        m_Zones.Add(t_Zone);


        t_Zone = new Zone(-400, -150, 150, 100);
        // Zone 16 lies west of the main grid, spanning x -400..-250, and a unit there can only
        // leave for zone 17.
        t_Zone.AddNeighbour(17);
        m_Zones.Add(t_Zone);



        /// FIFTH ROW ===============================
        t_Zone = new Zone(-250, -150, 100, 100);
        t_Zone.AddNeighbour(12);
        t_Zone.AddNeighbour(16);
        t_Zone.AddNeighbour(22);
        m_Zones.Add(t_Zone);



        t_Zone = new Zone(0, -100, 150, 50);
        t_Zone.AddNeighbour(13);
        t_Zone.AddNeighbour(14);
        t_Zone.AddNeighbour(15);
        t_Zone.AddNeighbour(19);
        t_Zone.AddNeighbour(20);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(0, -150, 150, 50);
        t_Zone.AddNeighbour(18);
        t_Zone.AddNeighbour(20);
        t_Zone.AddNeighbour(25);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(150, -250, 50, 200);
        t_Zone.AddNeighbour(18);
        t_Zone.AddNeighbour(19);
        t_Zone.AddNeighbour(21);
        t_Zone.AddNeighbour(25);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(200, -250, 100, 200);
        t_Zone.AddNeighbour(11);
        t_Zone.AddNeighbour(20);
        m_Zones.Add(t_Zone);


        /// SIXTH ROW ===============================
        t_Zone = new Zone(-250, -250, 100, 100);
        t_Zone.AddNeighbour(17);
        t_Zone.AddNeighbour(23);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(-150, -250, 100, 100);
        t_Zone.AddNeighbour(22);
        t_Zone.AddNeighbour(24);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(-50, -250, 50, 100);
        t_Zone.AddNeighbour(23);
        t_Zone.AddNeighbour(25);
        t_Zone.AddNeighbour(26);
        m_Zones.Add(t_Zone);

        t_Zone = new Zone(0, -250, 150, 100);
        t_Zone.AddNeighbour(19);
        t_Zone.AddNeighbour(20);
        t_Zone.AddNeighbour(24);
        t_Zone.AddNeighbour(26);
        m_Zones.Add(t_Zone);


        /// SEVENTH ROW ===============================
        t_Zone = new Zone(-50, -400, 200, 150);
        // Zone 26 is the last one added, so m_Zones.Count is 27 when the spawn loop runs.
        t_Zone.AddNeighbour(24);
        t_Zone.AddNeighbour(25);
        m_Zones.Add(t_Zone);


        // SetZones runs before each new unit's own Start, which afterwards randomises its speed,
        // stress tolerance and material.
        for (int i = 0; i < m_NrOfUnits; i++) {
            GameObject _obj = (GameObject)Instantiate(m_Unit);
            int t_ZoneId = Random.Range(0, m_Zones.Count);
            _obj.GetComponent<Unit>().SetZones(m_Zones, t_ZoneId);
            _obj.GetComponent<Unit>().m_IsMoving = true;
        }
    }
	
	
	void Update () {
        // One roll drives both events: 1 in 1000 burns a unit and rolls 996 to 999 (4 in 1000) try
        // the HotChick, so both never happen in the same frame; at 60 frames per second a burn
        // comes about every 17 seconds.
        int t_Chance = Random.Range(0, 1000);
        if (t_Chance == 1) {
            BurnAUnit();
        }

        if (t_Chance > 995) {
            // At most one object tagged Chick is spawned at a time; rolls are ignored while one
            // exists.
            if (GameObject.FindGameObjectWithTag("Chick") == null) {
                SpawnHotChick();
            }
        }
	}

    void BurnAUnit() {
        // Only live objects tagged Unit are candidates; StartFire does nothing if the chosen unit
        // is already burning.
        GameObject[] units = GameObject.FindGameObjectsWithTag("Unit");
        if (units.Length == 0) {
            return;
        }
        int t_Index = Random.Range(0, units.Length);

        units[t_Index].GetComponent<Unit>().StartFire();
    }

    void SpawnHotChick() {
        GameObject _obj = (GameObject)Instantiate(m_HotChick);
        int t_ZoneId = Random.Range(0, m_Zones.Count);
        _obj.GetComponent<HotChick>().SetZones(m_Zones, t_ZoneId);
    }
}
