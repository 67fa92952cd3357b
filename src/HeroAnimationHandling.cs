/*
 * Turns the hero's motion into Animator parameters and footstep sounds. Start collects the
 * movement motor, the animator, a SoundEvent named Land, an AudioSource for running and the
 * HeroBehaviour from under the root. Update compares this frame with the last frame's position and
 * ground state to set IsMoving and IsFalling, play the landing sound, and start or stop the run
 * loop. The attack methods set triggers and m_Slashing, and EndAttack clears m_Slashing.
 */
using UnityEngine;

public class HeroAnimationHandling : MonoBehaviour
{
    
    private Animator _controller;

    private DefaultMovementMotor _motor;

    public bool m_Slashing;

    public SoundEvent _jumpLand;
    public AudioSource _run;

    private HeroBehaviour _hero;

	// Use this for initialization
	void Start () 
	{
	    _motor = transform.root.GetComponentInChildren<DefaultMovementMotor>();
	    _controller = transform.GetComponentInChildren<Animator>();

	    _previousPos = transform.position;

	    foreach (var s in transform.root.GetComponentsInChildren<SoundEvent>())
	    {
	        // If several SoundEvents are named Land, the last one found is kept.
	        if (s.m_SoundEventName == "Land")
	        {
	            _jumpLand = s;
	        }
	    }

        _run = transform.root.GetComponentInChildren<AudioSource>();

	    _hero = transform.root.GetComponentInChildren<HeroBehaviour>();
	}

    private Vector3 _previousPos = Vector3.zero;
	
	// Update is called once per frame
	void Update ()
	{
	    // The Death trigger is set again on every frame while the hero is dead.
	    if (_hero.IsDead())
	    {
	        _controller.SetTrigger("Death");
	    }

	    bool prevMove = _controller.GetBool("IsMoving");

        // Only x motion counts: moving more than 0.05 units in one frame sets IsMoving.
        _controller.SetBool("IsMoving", Mathf.Abs(transform.position.x - _previousPos.x) > 0.05f);

        bool currMove = _controller.GetBool("IsMoving");

	    // Whether the hero was grounded last frame: the inverse of the old IsFalling.
	    bool prevGrounded = !_controller.GetBool("IsFalling");

	    _controller.SetBool("IsFalling", !_motor._bIsOnGround);

        // Landing plays the landing sound; leaving the ground stops the run loop.
        if (prevGrounded != _motor._bIsOnGround && _motor._bIsOnGround)
	    {
            _jumpLand.PlaySound(gameObject,0.5f,4.5f);
        }
	    else if (prevGrounded != _motor._bIsOnGround)
	    {
            _run.Stop();
        }

        // The run sound only starts or stops on the ground, and landing while moving restarts it.
        if ((prevMove != currMove || prevGrounded != _motor._bIsOnGround) && _motor._bIsOnGround)
	    {
            if (currMove)
            {
                _run.Play();
            }
            else
            {
                _run.Stop();
            }
	    }

	    _previousPos = transform.position;
	}

    public void PlayThrow()
    {
        _controller.SetTrigger("Throw");
        m_Slashing = true;
    }

    public void PlaySlash()
    {
        // Random.Range with int bounds excludes the upper bound, so each attack animation is
        // picked half the time.
        int attackType = Random.Range(0,2);

        m_Slashing = true;

        if (attackType == 0)
        {
            _controller.SetTrigger("Slash");
        }
        else
        {
            _controller.SetTrigger("Trust");
        }
    }

    public void EndAttack()
    {
        m_Slashing = false;
    }

}
