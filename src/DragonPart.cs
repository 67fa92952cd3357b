/*
 * Spawns the hit effect at this segment, then passes the damage to the shared DragonMovement
 * health.
 */
using UnityEngine;



public class DragonPart : EnemyBehavior
{
    public DragonMovement m_Movement;

    public override void Hit(float damage, bool score = true)
    {
        if (HitEffect)
        {
            Instantiate(HitEffect,transform.position,transform.rotation);
        }

        m_Movement.Hit(damage,score);
    }
}
