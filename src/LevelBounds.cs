/*
 * A play area that other objects reach through the static Instance, which is assigned in Start, so
 * lookups made before that see null. The area is centred on the world origin: the stage spans
 * Width across and LowerHeight to UpperHeight, and the margins widen it on every side.
 * ScreenClampPos sends a position that leaves the widened rectangle to the opposite edge.
 * OnDrawGizmos outlines the stage in white and the widened rectangle in grey.
 */
using UnityEngine;

public class LevelBounds : MonoBehaviour
{
    #region Public Fields

    public static LevelBounds Instance;

    public float XMargin = 1f;
    public float YMargin = 1f;
    public float Width = 10f;
    public float LowerHeight = -10f;
    public float UpperHeight = 10f;

    #endregion

    #region MonoBehaviour API

    // Use this for initialization
    void Start()
    {
        Instance = this;
    }

	// Update is called once per frame
	void Update () {	
	}

    // Draw our area limits!
    void OnDrawGizmos()
    {
        // Corners use world coordinates and ignore this object's transform, so moving the object
        // does not move the area.
        Vector3 topLeft = new Vector3(-Width / 2f, UpperHeight, 0f);
        Vector3 topRight = new Vector3(Width / 2f, UpperHeight, 0f);
        Vector3 bottomRight = new Vector3(Width / 2f, LowerHeight, 0f);
        Vector3 bottomLeft = new Vector3(-Width / 2f, LowerHeight, 0f);

        //stage borders
        Gizmos.color = Color.white;
        Gizmos.DrawLine(topLeft, topRight);
        Gizmos.DrawLine(topRight, bottomRight);
        Gizmos.DrawLine(bottomRight, bottomLeft);
        Gizmos.DrawLine(bottomLeft, topLeft);

        //actual margins for our screen
        topLeft = new Vector3(-Width / 2f - XMargin, UpperHeight + YMargin, 0f);
        topRight = new Vector3(Width / 2f + XMargin, UpperHeight + YMargin, 0f);
        bottomRight = new Vector3(Width / 2f + XMargin, LowerHeight - YMargin, 0f);
        bottomLeft = new Vector3(-Width / 2f - XMargin, LowerHeight - YMargin, 0f);

        Gizmos.color = Color.grey;
        Gizmos.DrawLine(topLeft, topRight);
        Gizmos.DrawLine(topRight, bottomRight);
        Gizmos.DrawLine(bottomRight, bottomLeft);
        Gizmos.DrawLine(bottomLeft, topLeft);
    }

    // Clamp the position of the specified screen space position to our limits. 
    public Vector3 ScreenClampPos(Vector3 position)
    {
        Vector3 newPos = position;

        // Despite the name, this wraps rather than clamps. With Width 10 and XMargin 1, x = 6.5
        // becomes -6, while x = 6 stays put because the test is strict.
        if (position.x > Width / 2f + XMargin)
        {
            newPos.x = -Width / 2f - XMargin;
        }
        else if (position.x < -Width / 2f - XMargin)
        {
            newPos.x = Width / 2f + XMargin;
        }

        // Y wraps the same way and independently of x, so leaving past a corner wraps both axes.
        // The z value is never changed.
        if (position.y > UpperHeight + YMargin)
        {
            newPos.y = LowerHeight - YMargin;
        }
        else if (position.y < LowerHeight - YMargin)
        {
            newPos.y = UpperHeight + YMargin;
        }

        // Returns the input unchanged while it is inside the rectangle, which callers use to
        // detect a wrap by comparing positions.
        return newPos;
    }
    #endregion
}
