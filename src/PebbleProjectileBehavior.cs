/*
 * Projectile that plays its Throw sound on start. It deals m_Damage to the first living Enemy its
 * child EnemiesInRange reports, then bounces back with m_Force and is removed two seconds later.
 * m_DestroyTime also serves as state: at or below -1000 the pebble is still in flight, and above
 * zero it is counting down to removal.
 */
using UnityEngine;

public class PebbleProjectileBehavior : BaseProjectile {

    public float m_Damage = 1.0f;
    public float m_DestroyTime = -1337f;
    public bool m_HasHit = false;

    private SoundEvent _hitSound;
    private SoundEvent _throwSound;
    // Use this for initialization
    private void Start()
    {
        GetComponentInChildren<EnemiesInRange>().OnEnemyHitEvent += OnEnemyHit;

        SoundEvent[] sounds = transform.GetComponentsInChildren<SoundEvent>();
        foreach (SoundEvent sound in sounds)
        {
            if (sound.m_SoundEventName == "Hit")
            {
                _hitSound = sound;
            }
            if (sound.m_SoundEventName == "Throw")
            {
                _throwSound = sound;
            }
        }
        _throwSound.PlaySound(gameObject);

    }

    public void OnEnemyHit(GameObject enemy)
    {
        if (!m_HasHit && enemy != null && enemy.tag == "Enemy" && enemy.GetComponent<EnemyBehavior>().m_Health > 0)
        {
            enemy.GetComponent<EnemyBehavior>().Hit(m_Damage, true);
            _hitSound.PlaySound(gameObject, 1f);
            // Velocity is cleared first so that m_Force pushes the pebble back instead of adding
            // to its flight speed.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().AddForce(m_Force);
            m_DestroyTime = 2f;
            m_HasHit = true;
        }
    }

    public override void Tick()
    {
        if (m_DestroyTime <= -1000f)
        {
            RaycastHit hitInfo;
            // Landing within the collider radius plus 0.25 straight below starts the same
            // two-second countdown, even when no enemy was hit.
            if (Physics.Raycast(transform.position, -Vector3.up, out hitInfo, GetComponent<SphereCollider>().radius + 0.25f))
            {
                m_DestroyTime = 2f;
            }
        }
        else if (m_DestroyTime > 0)
        {
            m_DestroyTime -= Time.deltaTime;

            if (m_DestroyTime <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        _hitSound.PlaySound(gameObject, 1f);
    }
}
