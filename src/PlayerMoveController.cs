/*
 * Turns input into a camera-relative move vector and a jump flag each frame and writes them, with
 * a facing direction, into the assigned MovementMotor. The facing is the last non-zero move, so it
 * persists while idle. FreezePlayer forces move and jump off but keeps the facing. Awake needs
 * Motor assigned and a CameraController on the same object.
 */
using UnityEngine;

public class PlayerMoveController : MonoBehaviour
{
    
    #region Members
    
    private CameraController _playerCamera;
    private Vector3 _moveDirection = Vector3.zero;
    private Vector3 _aimDirection = Vector3.zero;
    private bool _jump;
    #endregion

    public MovementMotor Motor;
    
    private bool _freezeMovement;

	SoundEvent _jumpStartSound;



    #region MonoBehaviour

    void Awake()
    {
        _playerCamera = this.GetComponent<CameraController>();
        Motor.MovementDirection = Vector3.zero;
        Motor.Jump = false;
        Motor.FacingDirection = Vector3.zero;



		foreach (SoundEvent se in this.transform.GetComponentsInChildren<SoundEvent>())
		{
			if (se.m_SoundEventName == "JumpStart")
			{
				// Needs a child SoundEvent named "JumpStart", because Update plays it without a
				// null check.
				_jumpStartSound = se;
			}
		}
    }

    void Start()
    {
        _aimDirection = transform.forward;
    }

    void Update()
    {
        if (!_freezeMovement)
        {
            _moveDirection = Input.GetAxis("Horizontal") * _playerCamera.ScreenMovementRight + Input.GetAxis("Vertical") * _playerCamera.ScreenMovementForward;

            bool oldJump = _jump;
            _jump = Input.GetButton("Jump");

            // The sound plays only on the frame the button goes from released to held. Holding the
            // button keeps Motor.Jump true without replaying it.
            if (_jump != oldJump && _jump)
			{
           		_jumpStartSound.PlaySound(this.gameObject,4f,4.5f);
			}

            if (_moveDirection.sqrMagnitude > 0)
            {
                _aimDirection = _moveDirection;
            }
        }
        else
        {
            _moveDirection = Vector3.zero;
            _jump = false;
        }

        // Clamp to a maximum value of magnitude 1.
        if (_moveDirection.sqrMagnitude > 1)
        {
            // Diagonal input such as (1,1) has a magnitude of about 1.41 and is scaled to 1.
            // Analog input below 1 keeps its size.
            _moveDirection.Normalize();
        }
        Motor.MovementDirection = _moveDirection;
        Motor.Jump = _jump;
        Motor.FacingDirection = _aimDirection;

        // Reads the raw axes even while frozen, so zooming still responds. Horizontal input takes
        // priority over vertical.
        if (Input.GetAxis("Horizontal") != 0)
        {
            _playerCamera.DanceZoom(false);
        }
        else if (Input.GetAxis("Vertical") != 0)
        {
            _playerCamera.DanceZoom(true);
        }
    }
    #endregion

    public void FreezePlayer(bool freeze)
    {
        _freezeMovement = freeze;
    }

    public Vector3 GetAimDir()
    {
        return _aimDirection.normalized;
    }
}
