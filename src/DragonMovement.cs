/*
 * Drives a segmented dragon whose head is this object and whose body segments are its ancestors in
 * the hierarchy. Start flattens that chain under the root and gives each segment a trigger
 * collider with a DragonPart that forwards damage here. Each Update moves the head forward and
 * steers it toward the Player-tagged target, pausing the steering for a while after getting close.
 * Each segment then trails the one ahead, and all segments are pinned to ZPlane. Health is shared,
 * and death swaps in a fading material before the root is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragonMovement : MonoBehaviour
{
    public Transform Target;

    public float LinkDistance = 1.0f;
    public float CatchupSpeed = 10.0f;
    public float Speed = 10.0f;
    public float RotationSpeed = 1.5f;

    public float OverrideTime = 3.0f;
    public float WaitTime = 1.0f;

    public float OverrideDistance = 1f;

    public float ZPlane = 2f;

    public float m_Health = 100;

    /// <summary>
    /// One segment: thisLink follows previousLink, the segment nearer the head (null for the head
    /// itself), and Collider is its hit volume.
    /// </summary>
    private class Link
    {
        public Transform previousLink;
        public Transform thisLink;
        public Transform Collider;
    }

    List<Link> _chain = new List<Link>();

    private SoundEvent _roar;
    private bool _overrideTarget = false;
    private float _timer = 0.0f;
    private float _waitTimer = 0.0f;
    public GameObject HitEffect;
    public Material DeathMaterial;
    /// <summary>
    /// Per-renderer material instances that receive the death timer each frame.
    /// </summary>
    private List<Material> _deathMats = new List<Material>();
    /// <summary>
    /// Zero while alive; Hit makes it positive, and Update then keeps advancing it.
    /// </summary>
    private float _deathTimer;

	// Use this for initialization
	void Start ()
	{
	    Target = GameObject.FindGameObjectWithTag("Player").transform;

	    Transform rootTransform = transform;

	    while (rootTransform.parent != null)
	    {
            rootTransform = rootTransform.parent;
	    }

        // Split all the links in the tail and create storage links
	    Transform prevTrans = null;

	    // Walks from the head up through the parents; the root has no parent, so it is never a
	    // link, and _chain runs head first.
	    for (Transform thisTrans = transform; thisTrans.parent != null; thisTrans = thisTrans.parent)
	    {
	        Link tempLink = new Link();
	        tempLink.previousLink = prevTrans;
            tempLink.thisLink = thisTrans;

            _chain.Add(tempLink);

	        prevTrans = thisTrans;
	    }

        // Remove old parent structure and add colliders - not to be updated
        foreach (Link link in _chain)
        {
            // Reparenting every segment directly to the root lets each one move on its own instead
            // of being carried by its parent.
            link.thisLink.parent = rootTransform;

            GameObject collider = new GameObject("dragonColPart");
            collider.transform.position = link.thisLink.position + new Vector3(0, 0, -ZPlane);
            collider.transform.parent = link.thisLink;
            // A trigger on layer 12 tagged Enemy; it gets a kinematic Rigidbody below so it can
            // raise trigger events while Update moves it directly.
            collider.layer = 12;
            collider.tag = "Enemy";

            SphereCollider sc = collider.AddComponent<SphereCollider>();
            sc.radius = .5f;
            sc.isTrigger = true;

            DragonPart part = collider.AddComponent<DragonPart>();
            part.HitEffect = HitEffect;

            Rigidbody rb = collider.AddComponent<Rigidbody>();
            rb.isKinematic = true;
            part.m_Movement = this;


            link.Collider = collider.transform;
        }

        _roar = transform.GetComponent<SoundEvent>();
	}

	// Update is called once per frame
	void Update ()
    {
        if (Target != null)
        {
            Vector3 distVec = Target.position - transform.position;

            // Coming within OverrideDistance starts an override. The head keeps steering for
            // WaitTime, then flies straight for OverrideTime, and then the timers reset and
            // tracking resumes. With 1 and 3, that is about one second of steering and three
            // seconds straight.
            if (distVec.magnitude < OverrideDistance && !_overrideTarget)
            {
                _overrideTarget = true;
            }

            if (_overrideTarget)
            {
                _waitTimer += Time.deltaTime;
                
                if (_waitTimer >= WaitTime)
                {
                    _timer += Time.deltaTime;
                }
            }

            if (_timer >= OverrideTime)
            {
                _timer = 0.0f;
                _waitTimer = 0.0f;
                _overrideTarget = false;
            }

            // Steering applies when there is no override or the wait period is still running; both
            // branches move the head forward at Speed.
            if (!_overrideTarget || _waitTimer <= WaitTime)
            {
                // Rotate the head
                Vector3 targetDir = Target.transform.position - transform.position;

                Quaternion lookRotation = Quaternion.LookRotation(targetDir.normalized, Vector3.Cross(transform.forward, transform.root.right));

                transform.rotation = Quaternion.Lerp(transform.rotation,
                    lookRotation,
                    Time.deltaTime * RotationSpeed);
                
                // Move the head
                transform.position += transform.forward * Time.deltaTime * Speed;
            }
            else
            {
                 // Move the head
                transform.position += transform.forward * Time.deltaTime * Speed;
            }
        }


        // Place links
        foreach (Link link in _chain)
        {
            // The head has no segment ahead of it; the steering code above places it.
            if (link.previousLink == null)
                continue;

            link.thisLink.LookAt(link.previousLink, Vector3.Cross(link.thisLink.forward, transform.root.right));
            
            // A segment only closes in when it is farther than LinkDistance, moving a deltaTime
            // times CatchupSpeed share of the gap. Because _chain runs head first, each segment
            // chases one that has already moved this frame.
            if ((link.thisLink.position - link.previousLink.position).magnitude > LinkDistance)
            {
                link.thisLink.position = Vector3.Lerp(link.thisLink.position,
                    link.previousLink.position,
                    Time.deltaTime*CatchupSpeed);
            }
            
        }

        foreach (Link link in _chain)
        {
            Vector3 pos = link.thisLink.position;
            // Segments sit at z = ZPlane, while their colliders keep the same x and y at z = 0.
            pos.z = ZPlane;
            link.thisLink.position = pos;
            pos.z = 0;
            link.Collider.position = pos;
        }


	    // Once Hit starts the timer, the shaders on the death materials receive the elapsed time
	    // as _PersonalTime.
	    if (_deathTimer > 0)
	    {
	        _deathTimer += Time.deltaTime;

	        foreach (Material m in _deathMats)
            {
                m.SetFloat("_PersonalTime", _deathTimer);
            }
	    }
	}

    void OnDrawGizmos()
    {
        foreach (Link link in _chain)
        {
            Vector3 origin = link.thisLink.position;

            Vector3 to = origin + Vector3.Cross(link.thisLink.forward, transform.root.forward);

            Gizmos.DrawLine(origin, to);

        }
    }

    public virtual void Hit(float damage, bool score = true)
    {
        // After health reaches zero this guard makes later hits do nothing, so the death event and
        // material swap run once.
        if (m_Health > 0)
        {
            m_Health -= damage;

            if (m_Health <= 0)
            {
                EnemyBehavior.OnDeathEvent(score);

                Renderer[] rendererList = transform.root.GetComponentsInChildren<Renderer>();

                foreach (Renderer r in rendererList)
                {
                    r.material = DeathMaterial;
                    r.castShadows = false;
                    // Reading r.material after assigning it gives this renderer's own instance, so
                    // each fading material is tracked separately.
                    _deathMats.Add(r.material);
                    r.material.SetFloat("_FadeSpeed", .8f);
                    r.material.SetFloat("_StartHeight", 3f);

                }

                // The dragon is destroyed 2.5 seconds after the death effect begins.
                Invoke("Kill", 2.5f);

                _deathTimer += Time.deltaTime;
            }
        }
    }
    private void Kill()
    {
        // Start moved every link up to the root, so the whole dragon goes with it.
        Destroy(transform.root.gameObject);
    }

    public void PlayAttack()
    {
        _roar.PlaySound(gameObject);
    }
}
