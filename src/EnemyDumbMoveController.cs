/*
 * Gives a MovementMotor a constant walk to the left or right and faces it the same way. Touching
 * an Enemy-tagged trigger reverses the direction, and FreezePlayer stops movement while keeping
 * the facing.
 */
using UnityEngine;

public class EnemyDumbMoveController : MonoBehaviour
{

    public MovementMotor Motor;

    private Vector3 _moveDirection = Vector3.zero;

    private Vector3 _aimDirection = Vector3.zero;

    private bool _jump = false;

    private bool _freezeMovement = false;

    public bool m_Left;

    void Awake()
    {
        // Clears the motor's inputs before any Update writes them.
        Motor.MovementDirection = Vector3.zero;
        Motor.Jump = false;
        Motor.FacingDirection = Vector3.zero;
    }

    void Start()
    {
        _aimDirection = transform.forward;
    }
    void Update()
    {
        if (!_freezeMovement)
        {
            // Update the input variables
            _moveDirection = m_Left ? Vector3.left : Vector3.right;

            if (_moveDirection.sqrMagnitude > 0)
            {
                _aimDirection = _moveDirection;
            }
        }
        else
        {
            // While frozen there is no movement or jump; _aimDirection keeps its last value, so
            // the body stays turned.
            _moveDirection = Vector3.zero;
            _jump = false;
        }


        if (_moveDirection.sqrMagnitude > 1)
        {
            _moveDirection.Normalize();
        }

        // Do some transform changes in the motor
        Motor.MovementDirection = _moveDirection;
        Motor.Jump = _jump;
        Motor.FacingDirection = _aimDirection;
    }

    public void FreezePlayer(bool freeze)
    {
        _freezeMovement = freeze;
    }

    public Vector3 GetAimDir()
    {
        return _aimDirection.normalized;
    }

    public void SetDirection(bool left)
    {
        m_Left = left;
    }


    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            // The reversal takes effect on the next Update, which rebuilds _moveDirection from
            // m_Left.
            m_Left = !m_Left;
        }
    }
}
