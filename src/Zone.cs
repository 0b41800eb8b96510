/*
 * Stores one rectangular area and a list of neighbour zone ids, and picks a random neighbour for
 * units moving between zones.
 */
using UnityEngine;
using System.Collections.Generic;

public class Zone {
    Rect m_Rectangle;

    public List<int> m_Neighbour;

    public Zone(float x, float y, float w, float h) {
        m_Rectangle.x = x;
        m_Rectangle.y = y;
        m_Rectangle.width = w;
        m_Rectangle.height = h;
    }

    public void AddNeighbour(int zoneId) {
        if (m_Neighbour == null) {
            m_Neighbour = new List<int>();
        }

        m_Neighbour.Add(zoneId);
    }

    public int GetNeighbour(int excludeZone) {
        int t_Zone = excludeZone;

        if (m_Neighbour == null) {
            return t_Zone;
        }

        // Rerolls while the pick equals excludeZone unless there is only one neighbour, which is
        // returned even if excluded; duplicate ids are picked more often.
        do {
            int index = Random.Range(0, m_Neighbour.Count);
            t_Zone = m_Neighbour[index];
        } while (t_Zone == excludeZone && m_Neighbour.Count > 1);

        return t_Zone;
    }

    public Rect GetRectangle() {
        return m_Rectangle;
    }
}
