/*
 * Reads the positions of all Teleport-tagged objects at start into a static list, with z set to 0,
 * and destroys those markers. It then hands out one of the points at random, or the origin when
 * there are none.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeleportManager : MonoBehaviour 
{
    // Use this for initialization
    void Start()
    {
        GameObject[] teleportLocations = GameObject.FindGameObjectsWithTag("Teleport");
        m_TeleportLocations.Clear();
        foreach (GameObject teleport in teleportLocations)
        {
            Vector3 location = teleport.transform.position;
            location.z = 0;
            m_TeleportLocations.Add(location);
            Destroy(teleport);
        }
    }

    public static List<Vector3> m_TeleportLocations = new List<Vector3>(); 

    public static Vector3 GetTeleportPoint()
    {
        if (m_TeleportLocations.Count > 0)
        {
            // The integer Random.Range excludes its upper bound, so the index always falls inside
            // the list.
            return m_TeleportLocations[Random.Range(0, m_TeleportLocations.Count)];
        }
        return Vector3.zero;
    }

    void OnDrawGizmos()
    {
        foreach (Vector3 loc in m_TeleportLocations)
        {
            Gizmos.DrawSphere(loc, 0.5f);
        }
    }
}
