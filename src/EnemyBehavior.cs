/*
 * Gives an enemy health, a hit effect and a death sequence. A fatal Hit raises the static
 * OnDeathEvent, swaps every child renderer to DeathMaterial and destroys the object half a second
 * later. Meanwhile Update passes the elapsed time to those materials.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyBehavior : MonoBehaviour
{

    public delegate void OnDeath(bool score);
    public static OnDeath OnDeathEvent;

    public float m_Health = 20;

    public GameObject HitEffect;
    public Material DeathMaterial;
    private List<Material> _deathMats = new List<Material>();
    private float _deathTimer;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (_deathTimer > 0)
	    {
	        _deathTimer += Time.deltaTime;

	        foreach (Material m in _deathMats)
	        {
	            m.SetFloat("_PersonalTime",_deathTimer);
	        }
	    }
	}

    public virtual void Hit(float damage, bool score = true)
    {
        // Dead enemies ignore further hits, so no effect spawns and the death event fires once per
        // enemy.
        if (m_Health > 0)
        {
            if (HitEffect)
            {
                Instantiate(HitEffect, transform.position, transform.rotation);
            }

            m_Health -= damage;

            if (m_Health <= 0)
            {
                OnDeathEvent(score);

                Renderer[] rendererList = transform.GetComponentsInChildren<Renderer>();

                foreach (Renderer r in rendererList)
                {
                    r.material = DeathMaterial;
                    r.castShadows = false;
                    _deathMats.Add(r.material);
                    
                }

                Invoke("Kill",.5f);

                // Makes the timer positive so that Update starts advancing it.
                _deathTimer += Time.deltaTime;
            }
        }
    }
    private void Kill()
    {
        Destroy(gameObject);
    }
}
