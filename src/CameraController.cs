/*
 * Moves the scene's main camera so it follows this object at a fixed offset, running from
 * LateUpdate after other scripts have moved. Awake captures the main camera, derives the offset
 * (unless UsePositionOffset keeps the Inspector value) and snaps the camera into place. Each
 * LateUpdate refreshes the yaw-only screen movement axes and calls UpdateCamera. UpdateCamera has
 * two modes, chosen by EnableFollowCam and _danceZoom: a speed-limited follow with optional shake,
 * per-axis locks and auto rotation, and a dance zoom that eases toward the same target with a 45
 * degree field of view. DanceZoom switches between them, and turning the follow cam back on starts
 * a smoothed return.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    #region Fields

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
        "CA2213:DisposableFieldsShouldBeDisposed",
        Justification = "This is never actually allocated, just used to store a lookup.")]
    [HideInInspector]
    public Camera MainCamera;



    /// <summary>
    /// Cached Transform of MainCamera; every camera move and rotation goes through it, and
    /// CurrentCameraTransform exposes it.
    /// </summary>
    private Transform m_MainCameraTransform;
    
    /// <summary>
    /// Vector from this object to the camera; the desired position is transform.position plus this.
    /// </summary>
    public Vector3 CameraPositionOffset;

    [HideInInspector]
    public Vector3 DesiredCameraPosition;

    [HideInInspector]
    public Quaternion DesiredCameraRotation;

    public bool AutoRotate = false;
    /// <summary>
    /// Set when the follow cam is turned back on; while true, UpdateCamera eases in proportionally
    /// instead of moving at capped speed, and it clears once the gap is under 0.05 units.
    /// </summary>
    private bool m_ReturningToFollowCam;

    /// <summary>
    /// When set, that axis of the desired position keeps its previous value instead of tracking the
    /// target, in both UpdateCamera and ForceUpdatePosition.
    /// </summary>
    public bool LockCamPosX;
	public bool LockCamPosY;
	public bool LockCamPosZ;

    
    public bool CameraShake = false;

    public float CameraShakeVariation = 0.5f;

    /// <summary>
    /// Last follow-cam desired position, so RestoreFollowCamDesiredPosition can put it back after
    /// dance zoom overwrites DesiredCameraPosition.
    /// </summary>
    private Vector3 m_OldDesiredPosition;

    public bool UsePositionOffset = false;

    /// <summary>
    /// True while DanceZoom is active; UpdateCamera only checks it when EnableFollowCam is false.
    /// </summary>
    private bool _danceZoom = false;

    #region FollowCamera Variables

    [HideInInspector]
    public float DesiredCameraFov = 60.0f;
    public float FollowCamFov = 60.0f;

    public bool EnableFollowCam = true;
    // used to detect when the follow cam is enabled again after being disabled
    private bool m_WasFollowCam = true;

    /// <summary>
    /// Maximum camera travel in units per second during normal following.
    /// </summary>
    public float m_FollowCamSpeed = 40.0f;

    #endregion

    #endregion

    #region Properties

    [HideInInspector]
    public Quaternion ScreenMovementSpace;

    [HideInInspector]
    public Vector3 ScreenMovementForward;

    [HideInInspector]
    public Vector3 ScreenMovementRight;
    /// <summary>
    /// The current transform of the camera
    /// </summary>
    public Transform CurrentCameraTransform
    {
        get { return m_MainCameraTransform; }
    }

    #endregion

    #region MonoBehaviour events

    void Awake()
    {
        // Finds and stores the main camera and its Transform component.
        MainCamera = Camera.main;
        m_MainCameraTransform = MainCamera.transform;


        // Without a preset offset, the camera's placement in the scene relative to this object
        // becomes the offset, so the snap below leaves the camera where it is.
        if (!UsePositionOffset)
            CameraPositionOffset = m_MainCameraTransform.position - transform.position;

        DesiredCameraPosition = transform.position + CameraPositionOffset;

        m_MainCameraTransform.position = DesiredCameraPosition;

        if (AutoRotate)
        {
            // The two camera position terms cancel, so this looks along -CameraPositionOffset,
            // from the camera toward the followed object.
            DesiredCameraRotation = Quaternion.LookRotation(MainCamera.transform.position - CameraPositionOffset -
                                                            MainCamera.transform.position);
            m_MainCameraTransform.rotation = DesiredCameraRotation;
        }

        DesiredCameraFov = FollowCamFov;

        MainCamera.fieldOfView = DesiredCameraFov;
        
        m_OldDesiredPosition = DesiredCameraPosition;
    }

    void Start()
    {
        m_WasFollowCam = EnableFollowCam;
    }

    void Update()
    {
        
    }

    // LateUpdate is called once per frame, but after Update
    // This is important because the player and other scripts may have performed positional changes in their Update events.
    // Doing changes in order can cause issues such as positional jitter.
    public void LateUpdate()
    {
        // Only the camera's yaw is kept, so the forward and right axes stay horizontal even when
        // the camera pitches down; a yaw of 90 gives forward (1,0,0) and right (0,0,-1).
        ScreenMovementSpace = Quaternion.Euler(0.0f, m_MainCameraTransform.eulerAngles.y, 0.0f);
        ScreenMovementForward = ScreenMovementSpace * Vector3.forward;
        ScreenMovementRight = ScreenMovementSpace * Vector3.right;


        // A false-to-true change of EnableFollowCam since the last frame starts the smoothed
        // return below.
        if (!m_WasFollowCam && EnableFollowCam)
        {
            m_ReturningToFollowCam = true;
        }

        UpdateCamera();


        // Recorded after UpdateCamera so that next frame's comparison sees this frame's setting.
        m_WasFollowCam = EnableFollowCam;
    }

    #endregion

    #region Camera Updating methods (called from MonoBehaviour events)

    /// <summary>
    /// Updates the camera. Uses assorted methods depending on state.
    /// </summary>
    private void UpdateCamera()
    {
            if (EnableFollowCam)
            {
                // Kept so that locked axes can be restored after the new target is computed.
                Vector3 origPos = DesiredCameraPosition;

                DesiredCameraPosition = transform.position + CameraPositionOffset;

                if (CameraShake)
                {
                    // Shake adds a new random offset of up to CameraShakeVariation on each axis
                    // every frame; locked axes then drop it.
                    DesiredCameraPosition += new Vector3(Random.Range(-CameraShakeVariation, CameraShakeVariation),
                        Random.Range(-CameraShakeVariation, CameraShakeVariation),
                        Random.Range(-CameraShakeVariation, CameraShakeVariation));
                }

                if (LockCamPosX)
                {
                    DesiredCameraPosition.x = origPos.x;
                }
                if (LockCamPosY)
                {
                    DesiredCameraPosition.y = origPos.y;
                }
                if (LockCamPosZ)
                {
                    DesiredCameraPosition.z = origPos.z;
                }

                // Saved before the camera moves, so leaving dance zoom restores exactly this
                // target.
                m_OldDesiredPosition = DesiredCameraPosition;

                Vector3 camDirVec = DesiredCameraPosition - m_MainCameraTransform.position;
                float dist = camDirVec.magnitude;
                camDirVec.Normalize();

                // The step is capped by speed: at 40 units per second and 0.02 s per frame, the
                // camera moves at most 0.8 units, and a remaining gap of 0.3 is closed exactly
                // with no overshoot.
                dist = Mathf.Min(m_FollowCamSpeed * Time.deltaTime, dist);

                if (!m_ReturningToFollowCam)
                {
                    m_MainCameraTransform.position = m_MainCameraTransform.position + (camDirVec * dist);
                }
                else
                {
                    // dist is the capped gap measured before this frame's move, so the return ends
                    // on the first frame that starts within 0.05 units.
                    if (dist < 0.05f)
                    {
                        m_ReturningToFollowCam = false;
                    }

                    // Moves a fixed share of the remaining gap, about 5 percent per frame at 60
                    // fps, so the return slows as it closes in.
                    m_MainCameraTransform.position += (DesiredCameraPosition - m_MainCameraTransform.position) * Time.deltaTime * 3;
                }
                
                if (AutoRotate)
                {
                    DesiredCameraRotation = Quaternion.LookRotation(MainCamera.transform.position -
                                                                    CameraPositionOffset -
                                                                    MainCamera.transform.position);
                    // A factor of deltaTime times 2 eases the rotation toward the target instead
                    // of snapping.
                    m_MainCameraTransform.rotation = Quaternion.Slerp(m_MainCameraTransform.rotation,
                        DesiredCameraRotation,
                        Time.deltaTime*2f);
                }

                DesiredCameraFov = FollowCamFov;

                //smooth fov changes
                MainCamera.fieldOfView = Mathf.Lerp(MainCamera.fieldOfView,
                    DesiredCameraFov,
                    Time.deltaTime*2);
            }
            else if (_danceZoom)
            {
                // Dance zoom ignores locks, shake and the speed cap. It eases toward the plain
                // offset position by 3 times deltaTime while narrowing the field of view toward
                // 45.
                DesiredCameraPosition = transform.position + CameraPositionOffset;
                m_MainCameraTransform.position = Vector3.Lerp(m_MainCameraTransform.position, DesiredCameraPosition, Time.deltaTime*3f);
                MainCamera.fieldOfView = Mathf.Lerp(MainCamera.fieldOfView, 45f, Time.deltaTime * 2);

                Quaternion targetRotation = Quaternion.LookRotation(MainCamera.transform.position -
                                    CameraPositionOffset -
                                    MainCamera.transform.position);
                m_MainCameraTransform.rotation = Quaternion.Slerp(m_MainCameraTransform.rotation, targetRotation, Time.deltaTime*2f);
            }
    }

    public void RestoreFollowCamDesiredPosition()
    {
        DesiredCameraPosition = m_OldDesiredPosition;
    }

    public void DanceZoom(bool active)
    {
        _danceZoom = active;
        EnableFollowCam = !active;

        // Leaving dance zoom restores the last follow target; because EnableFollowCam becomes
        // true, the next LateUpdate also starts the smoothed return.
        if (!active)RestoreFollowCamDesiredPosition();
    }

    /// <summary>
    /// Snaps position, rotation and field of view straight to the follow values with no easing,
    /// ignoring axis locks and shake; the rotation is set even when AutoRotate is off.
    /// </summary>
    public void SetCameraToFollowCamPosition()
    {
        DesiredCameraPosition = transform.position + CameraPositionOffset;
        m_MainCameraTransform.position = DesiredCameraPosition;
        DesiredCameraRotation = Quaternion.LookRotation(MainCamera.transform.position -
                                    CameraPositionOffset -
                                    MainCamera.transform.position);
        m_MainCameraTransform.rotation = DesiredCameraRotation;
        DesiredCameraFov = FollowCamFov;
        MainCamera.fieldOfView = DesiredCameraFov;
    }

	public void ToggleCameraShake()
	{
		CameraShake = !CameraShake;
	}

    /// <summary>
    /// Snaps the camera to the follow target with axis locks applied, but without shake, easing,
    /// rotation or field of view changes.
    /// </summary>
    public void ForceUpdatePosition()
    {
        Vector3 origPos = DesiredCameraPosition;

        DesiredCameraPosition = transform.position + CameraPositionOffset;

        if (LockCamPosX)
        {
            DesiredCameraPosition.x = origPos.x;
        }
        if (LockCamPosY)
        {
            DesiredCameraPosition.y = origPos.y;
        }
        if (LockCamPosZ)
        {
            DesiredCameraPosition.z = origPos.z;
        }

        m_MainCameraTransform.position = DesiredCameraPosition;
    }
    #endregion
}
