using UnityEngine;

/// <summary>
/// Plays a sound event once when the object starts, with the two numeric arguments passed straight
/// to SoundEvent.PlaySound.
/// </summary>
public class PlayExplosionSound : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.GetComponent<SoundEvent>().PlaySound(gameObject,6,4.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
