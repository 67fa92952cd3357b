using UnityEngine;

/// <summary>
/// Rigidbody-driven motor: steers velocity toward the requested direction, holds a jump for a
/// limited time, and turns toward FacingDirection.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class DefaultMovementMotor : MovementMotor 
{
    public float JumpSpeed = 10.0f;
    public float MaxJumpTime = 0.35f;
    /// <summary>
    /// By default this checks every layer except layer 2.
    /// </summary>
    public LayerMask GroundCheckLayers = ~(1 << 2);

    private float _jumpTimer = 0.0f;
    private bool _wasJumping = false;
    public bool _bIsOnGround = false;

	// Use this for initialization
	void Awake () {
	
	}
	
	void Start () {
	
	}

    // FixedUpdate is called at a fixed interval and is independent of frame rate.  Put
    // physics code here.
    void FixedUpdate ()
    {
        // Check if we're on the ground
        CheckIfOnGround();

        Vector3 targetVel = new Vector3(0, 0, 0);
        Vector3 forceDir = new Vector3(0, 0, 0);
        float speed = 0.0f;

        float forceMult = MovementResponsiveness;
        if (_bIsOnGround)
        {
            // Moving against the facing direction uses the backwards speed.
            if (Vector3.Dot(MovementDirection.normalized, FacingDirection.normalized) < 0)
                speed = GroundSpeedBackwards;
            else
                speed = GroundSpeed;
        }
        else
        {
            speed = AirSpeed;
        }

        targetVel += MovementDirection * speed;

        // Apply a force that attempts to reach our target velocity 
        

           forceDir = targetVel - GetComponent<Rigidbody>().velocity;
       
        // With gravity on, vertical correction is dropped so gravity and jumping own the y
        // velocity; responsiveness only scales the force in that case.
        if (GetComponent<Rigidbody>().useGravity)
        {
            forceDir.y = 0;
            forceDir *= forceMult;
        }
        
        if (!CheckIfAgainstObstacle())
        {
            GetComponent<Rigidbody>().AddForce(forceDir, ForceMode.Acceleration);
        }

        // Jump
        if (Jump)
        {
            // A jump can only start on the ground from a fresh press; after that the timer keeps
            // running while the button is held.
            if ((!_wasJumping && _bIsOnGround) || _jumpTimer > 0.0f)
            {
                _jumpTimer += Time.deltaTime;
            }

            if (0.0f < _jumpTimer && _jumpTimer <= MaxJumpTime)
            {
                 float curVelY = GetComponent<Rigidbody>().velocity.y;
                 // Adds just enough to reach JumpSpeed upward and never pushes down when already
                 // rising faster.
                 float newVelY = Mathf.Max(JumpSpeed - curVelY, 0.0f);
                 // Apply the current movement to launch velocity
                 GetComponent<Rigidbody>().AddForce(Vector3.up * newVelY, ForceMode.VelocityChange);
            }
            else
            {
                _jumpTimer = 0.0f;
            }
        }
        else
        {
            _jumpTimer = 0.0f;
        }

        // Important to keep track of this so we 
        // can't just spam the jump button to fly
        _wasJumping = Jump;

        // Rotate if we're moving and allowed to rotate
        if (FacingDirection != Vector3.zero)
        {
            // The slerp factor depends on the time step; FacingDirection must not be zero, which
            // the check above ensures.
            GetComponent<Rigidbody>().MoveRotation(Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(FacingDirection), Time.deltaTime * RotationSpeed));
        }
    }

    void CheckIfOnGround()
    {
       // Set up the raycast so we can find the surface right below us
        RaycastHit hitInfo;

        // Casts from the capsule centre down half its height plus 0.25, so ground within 0.25
        // below the feet counts.
        Vector3 Origin = GetComponent<CapsuleCollider>().transform.position + GetComponent<CapsuleCollider>().center;

       // If our raycast found the layer that our level resides on, we're on the ground
        if (Physics.Raycast(Origin,
                            -Vector3.up, out hitInfo, GetComponent<CapsuleCollider>().height / 2 + 0.25f, GroundCheckLayers))
        {
            _bIsOnGround = true;

            // Debugging
            Debug.DrawLine(Origin, hitInfo.point);

            // Zeroing the vertical velocity on ground contact cancels the jump's upward impulse,
            // which is then reapplied in this FixedUpdate.
            Vector3 vel = GetComponent<Rigidbody>().velocity;
            vel.y = 0f;

            GetComponent<Rigidbody>().velocity = vel;
        }
        else
        {
            _bIsOnGround = false;

            // Debugging
            Debug.DrawLine(Origin, Origin - Vector3.up * (GetComponent<CapsuleCollider>().height / 2 + 0.25f));
        }
    }

    bool CheckIfAgainstObstacle()
    {
        return false;
	}
}
