/*
 * Explosive projectile that blows up in three cases: a trigger or collision contact with a layer
 * listed in m_CollisionTag once m_HackTimer has run out, or the base timer action. On exploding it
 * damages every EnemyBehavior in the child EnemiesInRange list, with more damage nearer the
 * centre, and calls Hit on a HeroBehaviour instead. It then spawns the effect and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireworkProjectile : BaseProjectile
{
    public bool m_Exploded = false;

    public float m_DamageMin = 50.0f;
    public float m_DamageMax = 100.0f;
    public float m_HackTimer = 0.5f;
    public List<int> m_CollisionTag;

    public GameObject ExplosionEffect;
    private SoundEvent _throwSound;

	void OnTriggerEnter(Collider col)
	{
        // Contacts during the first m_HackTimer seconds are ignored, but the sound below plays on
        // every contact.
        if (m_HackTimer <= 0.0f && m_CollisionTag.Contains(col.gameObject.layer))
        {
            Explode();
        }
        _throwSound = transform.GetComponent<SoundEvent>();
        _throwSound.PlaySound(gameObject);
    }

    void OnCollisionEnter(Collision col)
    {
        if (m_HackTimer <= 0.0f && m_CollisionTag.Contains(col.gameObject.layer))
        {
            Explode();
        }
        _throwSound = transform.GetComponent<SoundEvent>();
        _throwSound.PlaySound(gameObject);
    }

    protected override void DoTimeAction()
    {
        Explode();
    }

	public void Explode()
	{
        // This flag stops a second contact in the same frame from dealing damage again before
        // Destroy takes effect.
        if (!m_Exploded)
        {
			List<GameObject> objectsHitted = GetComponentInChildren<EnemiesInRange>().GetEnemiesInRange();

			foreach(GameObject objectHitted in objectsHitted)
			{
				if(objectHitted)
				{
					EnemyBehavior enemyBehavior = objectHitted.GetComponent<EnemyBehavior>();
					if(enemyBehavior != null)
					{
						float distance = (objectHitted.transform.position - transform.position).magnitude;
						// With a radius of 5 and an enemy 2 away, t is 0.6 and the damage is
						// Lerp(50, 100, 0.6) = 80. Lerp clamps t, so an enemy beyond the radius
						// takes m_DamageMin.
						float damageToApply = Mathf.Lerp (m_DamageMin, m_DamageMax, (1.0f-(distance / GetComponentInChildren<SphereCollider>().radius)));
                        enemyBehavior.Hit(damageToApply, true);
					}
                    else
                    {
                        HeroBehaviour heroDefenderBehavior = objectHitted.GetComponent<HeroBehaviour>();
                        if(heroDefenderBehavior != null)
                        {
                            heroDefenderBehavior.Hit();
                        }
                    }
				}
			}
            m_Exploded = true;

        if (ExplosionEffect)
        {
            Instantiate(ExplosionEffect, transform.position, transform.rotation);
        }

            Destroy(gameObject);
        }
    }

    public override void Tick()
    {
        m_HackTimer -= Time.deltaTime;
    }
}
