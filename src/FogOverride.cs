using UnityEngine;

/// <summary>
/// While the player is inside this trigger, eases the global fog colour and density towards this
/// zone's values.
/// </summary>
public class FogOverride : MonoBehaviour {

    #region Public Fields

    // this color gets the fog in our scene when we enter this collider.
    public Color FogColor = Color.white;

    // The speed of the lerping
    public float TransitionSpeed = 1f;

    public float FogDensity = 0.025f;

    #endregion

    #region Private Fields

    private bool _isActive;

    #endregion

    #region MonoBehaviour API

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (_isActive)
        {
            // Changes the shared RenderSettings, so overlapping zones both pull on the same fog.
            RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, FogColor, Time.deltaTime * TransitionSpeed);
            RenderSettings.fogDensity = Mathf.Lerp(RenderSettings.fogDensity, FogDensity, Time.deltaTime * TransitionSpeed);

        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            _isActive = true;
            
        }
    }


    void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            // The fog is not restored on exit; it keeps its last eased value.
            _isActive = false;
        }
    }

    #endregion
}
