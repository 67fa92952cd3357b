/*
 * Plain data holders: MovementMotor carries tuning values and the movement, facing and jump input
 * that PlayerMoveController writes each frame, and SurfacePoint pairs a position with a normal.
 */
using UnityEngine;

public class SurfacePoint
{
    public Vector3 Position = Vector3.zero;
    public Vector3 Normal = Vector3.up;
}


public class MovementMotor : MonoBehaviour
{
    /// <summary>
    /// Hidden from the Inspector but kept public, so the controller can overwrite these input
    /// fields every frame.
    /// </summary>
    [HideInInspector]
    public Vector3 MovementDirection;

    [HideInInspector]
    public Vector3 FacingDirection;

    [HideInInspector]
    public bool Jump;

    public float GroundSpeed = 5f;
    public float GroundSpeedBackwards = 2f;
    public float AirSpeed = 5f;
    public float RotationSpeed = 10f;


    public int MovementResponsiveness = 50;
}
