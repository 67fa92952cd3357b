using UnityEngine;

/// <summary>
/// Spins the object by the given degrees per second around its local axes.
/// </summary>
public class LocalSpin : MonoBehaviour
{
    #region Public

    public float XSpinSpeed;
    public float YSpinSpeed;
    public float ZSpinSpeed;

    #endregion

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(XSpinSpeed, YSpinSpeed, ZSpinSpeed) * Time.deltaTime);
    }

}
