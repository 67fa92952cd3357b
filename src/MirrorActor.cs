/*
 * Every physics step, wraps this object's position through whichever bounds it found on the object
 * tagged "Globals": LevelBoundsEnemy when EnemieMirror is set, LevelBounds otherwise. Whenever a
 * wrap actually moves the object, the optional CameraController is told to update its position
 * immediately.
 */
using UnityEngine;

public class MirrorActor : MonoBehaviour
{
    #region Public Fields
    public CameraController CameraController;
    public bool EnemieMirror = false;
    
    #endregion

    #region Private Fields
    private LevelBounds _levelBounds;
    private LevelBoundsEnemy _levelBoundsEnemy;

    #endregion

    #region MonoBehaviour API

    // Use this for initialization
    void Start()
    {
        GameObject globals = GameObject.FindGameObjectWithTag("Globals");
        // Only one of the two bounds fields is filled, so at most one branch in FixedUpdate runs.
        // Start fails if no object is tagged "Globals".
        if(EnemieMirror)
            _levelBoundsEnemy = globals.GetComponent<LevelBoundsEnemy>();
        else
         _levelBounds = globals.GetComponent<LevelBounds>();
    }

    void FixedUpdate()
    {
        if (_levelBounds)
        {
            Vector3 oldPosition = transform.position;
            transform.position = _levelBounds.ScreenClampPos(transform.position);
            // A changed position means ScreenClampPos wrapped the object; the camera is told only
            // then.
            if (transform.position != oldPosition && CameraController)
            {
                CameraController.ForceUpdatePosition();
            }
        }
        if (_levelBoundsEnemy)
        {
            Vector3 oldPosition = transform.position;
            transform.position = _levelBoundsEnemy.ScreenClampPos(transform.position);
            if (transform.position != oldPosition && CameraController)
            {
                CameraController.ForceUpdatePosition();
            }
        }
    }
    #endregion
}
