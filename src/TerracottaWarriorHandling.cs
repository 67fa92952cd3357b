/*
 * Sets a terracotta warrior's Animator IsMoving and IsFalling parameters from its x motion each
 * frame and the motor's ground check, and plays its attacks. PlaySlash freezes the
 * EnemyDumbMoveController until EndAttack releases it, so the warrior stands still while slashing.
 */
using UnityEngine;

public class TerracottaWarriorHandling : MonoBehaviour
{
    
    private Animator _controller;

    private DefaultMovementMotor _motor;

    public bool m_Slashing;

    private EnemyDumbMoveController _aiController;

	// Use this for initialization
	void Start () 
	{
	    _motor = transform.root.GetComponentInChildren<DefaultMovementMotor>();
	    _controller = transform.root.GetComponentInChildren<Animator>();

	    _previousPos = transform.position;
	    _aiController = transform.root.GetComponentInChildren<EnemyDumbMoveController>();

	}

    private Vector3 _previousPos = Vector3.zero;
	
	// Update is called once per frame
	void Update ()
	{
	    bool prevMove = _controller.GetBool("IsMoving");

        // Moving more than 0.01 units along x in one frame counts as moving.
        _controller.SetBool("IsMoving", Mathf.Abs(transform.position.x - _previousPos.x) > 0.01f);

        bool currMove = _controller.GetBool("IsMoving");

        if (prevMove != currMove)
        {
            
        }

	    bool prevGrounded = !_controller.GetBool("IsFalling");

	    _controller.SetBool("IsFalling", !_motor._bIsOnGround);

        if (prevGrounded != _motor._bIsOnGround && _motor._bIsOnGround)
	    {
        }

	    _previousPos = transform.position;
	}

    public void PlaySlash()
    {
        // The int bounds exclude 2, so Slash and Trust are equally likely.
        int attackType = Random.Range(0, 2);

        m_Slashing = true;

        if (attackType == 0)
        {
            _controller.SetTrigger("Slash");
        }
        else
        {
            _controller.SetTrigger("Trust");
        }

        _aiController.FreezePlayer(true);
    }

    public void EndAttack()
    {
        m_Slashing = false;
        _aiController.FreezePlayer(false);
    }

}
