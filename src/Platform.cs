/*
 * An edit-mode tool that rebuilds a platform every editor frame: it lays tile prefabs every 2
 * units from StartPoint to EndPoint and adds a box collider along that line. Update does nothing
 * while playing or when Locked, so the last generated children are kept. The order matters:
 * SetupPlatform wipes all children and places the tiles, SetupCollider then appends a new collider
 * object, and finally the tiles are shifted down by MeshVerticalOffset.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Platform : MonoBehaviour
{
    #region Fields
    public Vector3 _startPoint = new Vector3(-1, 0, 0);

    public Vector3 _endPoint = new Vector3(5, 0, 0);

    private enum TileType
    {
        LEFT,
        RIGHT,
        MIDDLE
    }

    public bool Locked = false;

    public float ColliderDepth = 2f;
    public float ColliderHeight = 0.25f;
    public float MeshVerticalOffset = -0.5f;
    private BoxCollider _collider;

    public GameObject[] LeftEnds;
    public GameObject[] Middles;
    public GameObject[] RightEnds;
    #endregion

    #region Properties
    public Vector3 StartPoint
    {
        get
        {
            return _startPoint;
        }

        set
        {
            _startPoint = value;
        }
    }

    public Vector3 EndPoint
    {
        get
        {
            return _endPoint;
        }

        set
        {
            _endPoint = value;
        }
    }
    #endregion

    #region MonoBehaviour
    // Use this for initialization
    void Start()
    {
        // In play mode Update returns early, so this lookup is the only way _collider is set, and
        // it finds the collider saved from the editor.
        _collider = transform.GetComponentInChildren<BoxCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.isPlaying)
        {
            // We don't want the platform moved around when the game is actually running 
            return;
        }
        if (Locked)
        {
            return;
        }

        SetupPlatform();

        SetupCollider();

        foreach (Transform child in transform)
        {
            // The collider object is appended after the tiles, so stopping at the first child with
            // a collider shifts exactly the freshly built tiles. A tile prefab with its own
            // collider would stop the loop early.
            if (child.gameObject.collider != null)
            {
                // This is already our collider! Leave it be!!!
                break;
            }

            Vector3 childPos = child.localPosition;
            // The tiles are rebuilt before this runs each frame, so the offset is applied once to
            // fresh tiles and does not accumulate.
            childPos.y += MeshVerticalOffset;
            child.localPosition = childPos;
        }
    }
    #endregion

    #region Methods
    private void SetupPlatform()
    {
        List<GameObject> children = new List<GameObject>();
        foreach (Transform child in transform)
        {
            children.Add(child.gameObject);
        }

        // Children are collected first and destroyed afterwards, rather than destroyed while
        // iterating the transform.
        children.ForEach(child => DestroyImmediate(child));

        // The tile count comes from the floored length. Start (-1,0,0) to end (5,0,0) gives 6, so
        // i runs 0, 2, 4, 6: LEFT at 0, MIDDLE at 2 and 4, and RIGHT at 6 because 6 + 2 > 6.
        int magnitude = Mathf.FloorToInt((_startPoint - _endPoint).magnitude);

        // A point twice as far from the start as EndPoint, used only as a LookAt target so every
        // tile faces along the line.
        Vector3 endPos = _startPoint + (_endPoint - _startPoint) * 2;

        for (int i = 0; i <= magnitude; i += 2)
        {
            Vector3 dir = (_endPoint - _startPoint).normalized * i;
            TileType type = TileType.MIDDLE;
            if (i == 0)
            {
                // When the line runs toward -x, the end pieces swap, so the left-end prefab sits
                // at the lower-x end either way.
                if (_startPoint.x > _endPoint.x)
                {
                    type = TileType.RIGHT;
                }
                else
                {
                    type = TileType.LEFT;
                }
            }
            else if (i + 2 > magnitude)
            {
                if (_startPoint.x > _endPoint.x)
                {
                    type = TileType.LEFT;
                }
                else
                {
                    type = TileType.RIGHT;
                }
            }

            GameObject tile = ChoseTile(type);

            // If any tile array is missing or empty, no tile is placed and the loop just moves on.
            if (tile == null)
            {
                continue;
            }

            GameObject platform = (GameObject)Instantiate(tile);

            Vector3 position = _startPoint + dir;

            platform.transform.parent = transform;
            platform.transform.localPosition = position;
            platform.transform.LookAt(transform.TransformPoint(endPos));
        }
    }

    private GameObject ChoseTile(TileType t)
    {
        // All three arrays must be non-empty before any tile is returned, even when only one type
        // is asked for.
        if (LeftEnds == null || RightEnds == null || Middles == null)
        {
            return null;
        }
        if (LeftEnds.Length == 0 || RightEnds.Length == 0 || Middles.Length == 0)
        {
            return null;
        }

        switch (t)
        {
            case TileType.LEFT:
                int randomL = UnityEngine.Random.Range(0, LeftEnds.Length);
                return LeftEnds[randomL];
            case TileType.RIGHT:
                int randomR = UnityEngine.Random.Range(0, RightEnds.Length);
                return RightEnds[randomR];
            case TileType.MIDDLE:
                int randomM = UnityEngine.Random.Range(0, Middles.Length);
                return Middles[randomM];
        }
        return null;
    }

    private void SetupCollider()
    {
        InitializeCollider();
        // The length is the floored segment length plus 2; a 6-unit line gives 8. It runs along
        // the collider object's local x, which InitializeCollider rotates onto the line.
        _collider.size = new Vector3(Mathf.FloorToInt((_startPoint - _endPoint).magnitude) + 2, ColliderHeight, ColliderDepth);
    }

    private void InitializeCollider()
    {
        GameObject colliderObj = new GameObject("Collider");
        colliderObj.transform.parent = transform;
        // The collider sits midway between the two points.
        colliderObj.transform.localPosition = (StartPoint + EndPoint) / 2;


        Vector3 dir = (EndPoint - StartPoint).normalized;
        float angle = Vector3.Angle(Vector3.right, dir);
        // Vector3.Angle is unsigned (0 to 180), so the z of the cross product supplies the sign. A
        // line going down and to the right gets a negative tilt.
        if (Vector3.Cross(Vector3.right, dir).z < 0)
        {
            angle *= -1;
        }
        colliderObj.transform.rotation = Quaternion.Euler(0, 0, angle);
        colliderObj.AddComponent<BoxCollider>();

        // SetupPlatform has just destroyed the previous collider object, and Unity's null
        // comparison treats that destroyed reference as null, so the new collider is picked up. It
        // copies the platform's tag and layer.
        if (_collider == null)
        {
            _collider = colliderObj.transform.GetComponent<BoxCollider>();
            _collider.gameObject.tag = gameObject.tag;
            _collider.gameObject.layer = gameObject.layer;
        }
    }
    #endregion
 }
