/*
 * Melee weapon that finds the nearest HeroAnimationHandling on itself or on an ancestor. On use it
 * starts a slash animation with a short trail and a sound. Enemies that touch its trigger take
 * damage only while that handler reports slashing, and Tick watches the same flag to hide the
 * trail when it drops.
 */
using UnityEngine;

public class Katana : WeaponBase
{
    // Use this for initialization
    void Start()
    {
        // Tick and OnTriggerEnter read the handler, so it is looked up here first; later calls
        // search again only while the field is still null.
        Initialize();
        _trailRenderers = transform.GetComponentsInChildren<TrailRenderer>();

        // Disable trail on startup
        SetTrailTime(0);

        SoundEvent[] sounds = transform.GetComponentsInChildren<SoundEvent>();
        foreach (SoundEvent sound in sounds)
        {
            if (sound.m_SoundEventName == "Slash")
            {
                _slashSound = sound;
            }
            if (sound.m_SoundEventName == "Hit")
            {
                _hitSound = sound;
            }
        }
    }

    protected override void Tick()
    {
        // Trail display
        if (_animationHandler.m_Slashing != _previousSlash && !_animationHandler.m_Slashing)
        {
            SetTrailTime(0);
        }
        _previousSlash = _animationHandler.m_Slashing;
    }

    protected override void OnUse()
    {
        Initialize();

        _animationHandler.PlaySlash();
        SetTrailTime(0.1f);
        _slashSound.PlaySound(gameObject);
        m_OnUseCallback.Invoke(this);
    }

    private void Initialize()
    {
        if (_animationHandler == null)
        {
			// Walks up from this transform through its parents and stops at the first one that has
			// a handler.
			for(Transform currentObject = transform; currentObject != null; currentObject = currentObject.parent)
			{
            	_animationHandler = currentObject.GetComponent<HeroAnimationHandling>();
				if(_animationHandler != null)
				{
					break;
				}
			}
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (_animationHandler.m_Slashing && col.gameObject.tag == "Enemy")
        {
            col.gameObject.GetComponent<EnemyBehavior>().Hit(m_Damage, true);
            _hitSound.PlaySound(gameObject);
        }
    }

    void SetTrailTime(float time)
    {
        foreach (TrailRenderer renderer in _trailRenderers)
        {
            renderer.time = time;
        }
    }

    public float m_Damage = 30.0f;
    private HeroAnimationHandling _animationHandler;
    private TrailRenderer[] _trailRenderers;

    // Previous data to detect animation events
    private bool _previousSlash = false;


    private SoundEvent _slashSound;
    private SoundEvent _hitSound;
}
