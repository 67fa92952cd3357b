/*
 * A second play area with its own static Instance and settings, using the same wrap rule as
 * LevelBounds, so enemies can have different limits from the player. Instance is assigned in Start
 * and is null until then. The area is centred on the world origin, and the margins extend it
 * beyond the drawn stage rectangle.
 */
using UnityEngine;

public class LevelBoundsEnemy : MonoBehaviour {

    #region Public Fields

    public static LevelBoundsEnemy Instance;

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
    void Update()
    {
    }

    // Draw our area limits!
    void OnDrawGizmos()
    {
        // These corners are world coordinates built from the fields alone; the object's own
        // position and rotation play no part.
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

        // An x beyond the right margin jumps to the left margin and vice versa. For example, with
        // Width 10 and XMargin 1, x = -7 becomes 6.
        if (position.x > Width / 2f + XMargin)
        {
            newPos.x = -Width / 2f - XMargin;
        }
        else if (position.x < -Width / 2f - XMargin)
        {
            newPos.x = Width / 2f + XMargin;
        }

        // Vertical wrap: with the defaults, y = 11.5 becomes -11. A position exactly on a margin
        // line is not moved.
        if (position.y > UpperHeight + YMargin)
        {
            newPos.y = LowerHeight - YMargin;
        }
        else if (position.y < LowerHeight - YMargin)
        {
            newPos.y = UpperHeight + YMargin;
        }


        // The z component passes through untouched.
        return newPos;
    }
    #endregion

}
