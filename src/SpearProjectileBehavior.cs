/*
 * Projectile that plays its Throw sound on start. Each time its child EnemiesInRange reports a
 * living Enemy, it deals m_Damage and plays its Hit sound. Unlike the bolt and the pebble, a hit
 * neither destroys nor stops it, so it can damage several enemies in one flight.
 */
using UnityEngine;

public class SpearProjectileBehavior : BaseProjectile {

    // Use this for initialization
    private void Start()
    {
        GetComponentInChildren<EnemiesInRange>().OnEnemyHitEvent += OnEnemyHit;
        SoundEvent[] sounds = transform.GetComponentsInChildren<SoundEvent>();
        foreach (SoundEvent sound in sounds)
        {
            if (sound.m_SoundEventName == "Throw")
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
        if (enemy != null && enemy.tag == "Enemy" && enemy.GetComponent<EnemyBehavior>().m_Health > 0)
        {
            enemy.GetComponent<EnemyBehavior>().Hit(m_Damage, true);
            _hitSound.PlaySound(gameObject);
        }
    }

    public float m_Damage = 50.0f;


    private SoundEvent _throwSound;
    private SoundEvent _hitSound;
}
