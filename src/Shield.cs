/*
 * Weapon whose trigger hits each Enemy-tagged object it touches for m_Damage, passing false as
 * Hit's flag.
 */
using UnityEngine;

public class Shield : WeaponBase 
{
    public float m_Damage = 30.0f;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            col.gameObject.GetComponent<EnemyBehavior>().Hit(m_Damage, false);
        }
    }
}
