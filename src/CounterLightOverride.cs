/*
 * While a collider tagged "Player" is inside this trigger, eases the assigned light's intensity
 * toward CounterLightIntensity each frame. Leaving the trigger stops the easing and leaves the
 * intensity wherever it had reached.
 */
using UnityEngine;

public class CounterLightOverride : MonoBehaviour
{
    #region Public Fields
    
    public Light CounterLightPlayingField;
    public float TransitionSpeed = 1f;


    public float CounterLightIntensity = 0.05f;

    #endregion

    #region Private Fields

    private bool _isActive;

    #endregion

    #region MonoBehaviour API

    // Use this for initialization
	void Start () {	
	}

    // Update is called once per frame
    void Update()
    {
        if (_isActive && CounterLightPlayingField)
        {
            // Each frame closes a fraction deltaTime * TransitionSpeed of the remaining gap, so
            // the change slows near the target. A factor of 1 or more jumps straight to the
            // target.
            CounterLightPlayingField.intensity = Mathf.Lerp(CounterLightPlayingField.intensity, CounterLightIntensity, Time.deltaTime * TransitionSpeed);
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
            _isActive = false;
        }
    }
    #endregion
}
