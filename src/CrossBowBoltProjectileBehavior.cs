/*
 * Projectile that hooks the hit event of its child EnemiesInRange on start, picks its Throw and
 * Hit sounds by name from child SoundEvents and plays Throw. The first living Enemy that is
 * reported takes m_Damage, and the bolt then removes itself.
 */
using UnityEngine;

public class CrossBowBoltProjectileBehavior : BaseProjectile
{
    // Use this for initialization
    private void Start()
    {
        GetComponentInChildren<EnemiesInRange>().OnEnemyHitEvent += OnEnemyHit;
        SoundEvent[] sounds = transform.GetComponentsInChildren<SoundEvent>();
        foreach(SoundEvent sound in sounds)
        {
            if(sound.m_SoundEventName == "Throw")
            {
                _throwSound = sound;
            }
            if (sound.m_SoundEventName == "Hit")
            {
                _hitSound = sound;
            }
        }

        _throwSound.PlaySound(gameObject);
    }


    public void OnEnemyHit(GameObject enemy)
    {
        if(enemy != null && enemy.tag == "Enemy" && enemy.GetComponent<EnemyBehavior>().m_Health > 0)
        {
            enemy.GetComponent<EnemyBehavior>().Hit(m_Damage, true);
            // Unity defers Destroy to the end of the frame, so the hit sound below still plays
            // from this object.
            Object.Destroy(gameObject);

            _hitSound.PlaySound(gameObject);
        }
    }

    public float m_Damage = 25.0f;


    private SoundEvent _throwSound;
    private SoundEvent _hitSound;
}
