using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This is a single instance that sits in the world and manages all enemies in a certain range.
/// Any Fights or Attacks in the world should use this as it is a single isntance, this can be useful in future features such as summoning minions.
/// </summary>
public class EnemiesInRange : MonoBehaviour
{

    /// <summary>
    /// The list of enemies in range
    /// </summary>
    public List<GameObject> m_EnemiesInRange = new List<GameObject>();

    public delegate void OnEnemyHit(GameObject go);
    public OnEnemyHit OnEnemyHitEvent;

    void Start()
    {
        //empty list
        m_EnemiesInRange.Clear();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject)
        {
            // Besides enemies, "Dragon" and "Player" tags count as well.
            if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Dragon" || col.gameObject.tag == "Player")
            {
                if (OnEnemyHitEvent != null)
                {
                    OnEnemyHitEvent(col.gameObject);
                }

                // Entering with two colliders adds the object twice, and Remove takes out only one
                // entry.
                m_EnemiesInRange.Add(col.gameObject);
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject)
        {
            if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Dragon" || col.gameObject.tag == "Player")
            {
                // A destroyed object never fires exit, so a null entry can stay in the list.
                m_EnemiesInRange.Remove(col.gameObject);
            }
        }
    }

    public  List<GameObject> GetEnemiesInRange()
    {
        // Returns the live list, so callers must not change it while iterating.
        return m_EnemiesInRange;
    }
}
