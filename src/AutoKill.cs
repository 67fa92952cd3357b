using UnityEngine;

/// <summary>
/// Destroys its GameObject LifeTime seconds after Start; LifeTime is read only once, at Start.
/// </summary>
public class AutoKill : MonoBehaviour {

    public float LifeTime = 1.0f;

	// Use this for initialization
	void Start ()
	{
		// Invoke finds the method by name, so renaming Kill silently breaks the timer.
		Invoke("Kill", LifeTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Kill()
    {
        Destroy(gameObject);

    }
}
